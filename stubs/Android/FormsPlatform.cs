// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init's
// platform services on the stand-in device, FormsAppCompatActivity.LoadApplication, which shows
// the app's pages, sends Appearing/Disappearing as Android does and creates the renderers
// registered with [ExportRenderer], and the renderer base classes the app derives from.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Widget;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);

        public static void Init(Context activity, Bundle bundle)
        {
            Android.App.Application.Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            // Always Tablet in this stub, whereas Xamarin.Forms on Android chooses Phone or Tablet
            // from the screen's smallest width.
            Device.SetIdiom(TargetIdiom.Tablet);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Gives an empty dictionary, so the device styles that Xamarin.Forms supplies, such as
            /// the body and title styles, are missing here.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class AndroidDeviceInfo : DeviceInfo
        {
            private static Xamarin.Essentials.DisplayInfo Display => Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;

            public AndroidDeviceInfo()
            {
                // Orientation is set once, at construction, and never updated, unlike
                // Xamarin.Forms, which follows configuration changes.
                CurrentOrientation = Display.Width >= Display.Height ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
            }

            public override Size PixelScreenSize => new Size(Display.Width, Display.Height);

            public override Size ScaledScreenSize => new Size(Display.Width / Display.Density, Display.Height / Display.Density);

            public override double ScalingFactor => Display.Density;
        }

        private class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

            /// <summary>
            /// Always Light here; Xamarin.Forms reads the system's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

            public Ticker CreateTicker() => new LooperTicker();

            public Assembly[] GetAssemblies() =>
                AssemblyLoadContext.GetLoadContext(typeof(Forms).Assembly).Assemblies.ToArray();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) =>
                string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 16;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
                new HttpClient().GetStreamAsync(uri, cancellationToken);

            /// <summary>
            /// Throws, where Xamarin.Forms returns an isolated storage for the app.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            /// <summary>
            /// Only prints the URI; Xamarin.Forms starts an Android activity to open it.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine($"open: {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Looper.MainLooper.Post(() =>
                {
                    if (!callback()) timer.Dispose();
                }), null, interval, interval);
            }

            public void QuitApplication() => Looper.MainLooper.Quit();

            /// <summary>
            /// Always a zero size; Xamarin.Forms measures the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(0, 0));
        }

        private class LooperTicker : Ticker
        {
            private Timer _timer;

            protected override void EnableTimer() =>
                _timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals(-1)), null, 16, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }

        AView View { get; }

        AViewGroup ViewGroup { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color) =>
            new global::Android.Graphics.Color((byte)(255 * color.R), (byte)(255 * color.G), (byte)(255 * color.B), (byte)(255 * color.A));
    }

    public class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        public VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public AView View => this;

        public AViewGroup ViewGroup => this;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null) oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : AView
    {
        public ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            // Only creates an empty TextView: the label's text and styling are never copied to it,
            // as Xamarin.Forms' LabelRenderer does.
            if (Control == null) SetNativeControl(new TextView(Context));
            base.OnElementChanged(e);
        }
    }

    /// <summary>
    /// Keeps each element's renderer, created as the element enters the shown tree.
    /// </summary>
    public static class Platform
    {
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> Renderers =
            new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            Renderers.TryGetValue(element, out var renderer) ? renderer : null;

        internal static void CreateRenderer(Element element, Context context)
        {
            if (!(element is VisualElement visual) || GetRenderer(visual) != null) return;
            var rendererType = Registrar.Registered.GetHandlerType(visual.GetType());
            // An element with no registered renderer gets none here, whereas Xamarin.Forms falls
            // back to a default renderer.
            if (rendererType == null) return;
            var renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, context);
            Renderers.Add(visual, renderer);
            renderer.SetElement(visual);
            renderer.View.DispatchAttachedToWindow();
        }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private readonly HashSet<Page> _shownPages = new HashSet<Page>();
        private Application _application;

        /// <summary>
        /// Stored but never read, while Xamarin.Forms inflates these layouts for the tabs and the
        /// toolbar.
        /// </summary>
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState) => base.OnCreate(savedInstanceState);

        /// <summary>
        /// Shows the app's MainPage: every element gets its renderer, and the pages on screen get
        /// Appearing; later pushes, pops and tab or detail changes update both.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            _application = application;
            Application.SetCurrentApplication(application);
            application.PageAppearing += (sender, page) => Console.WriteLine($"page: {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)}");
            application.DescendantAdded += (sender, e) => Attach(e.Element);
            application.ModalPushed += (sender, e) => UpdateShownPages();
            application.ModalPopped += (sender, e) => UpdateShownPages();
            foreach (var element in application.Descendants()) Attach(element);
            UpdateShownPages();
        }

        private void Attach(Element element)
        {
            switch (element)
            {
                case NavigationPage navigationPage:
                    navigationPage.Pushed += (sender, e) => UpdateShownPages();
                    navigationPage.Popped += (sender, e) => UpdateShownPages();
                    navigationPage.PoppedToRoot += (sender, e) => UpdateShownPages();
                    break;
                case TabbedPage tabbedPage:
                    tabbedPage.CurrentPageChanged += (sender, e) => UpdateShownPages();
                    break;
                case ItemsView itemsView:
                    ShowItems(itemsView);
                    itemsView.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == nameof(ItemsView.ItemsSource)) ShowItems(itemsView);
                    };
                    break;
                case FlyoutPage flyoutPage:
                    flyoutPage.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == nameof(FlyoutPage.Detail)) UpdateShownPages();
                    };
                    break;
            }
            Platform.CreateRenderer(element, this);
        }

        /// <summary>
        /// An ItemsView's items are views made from its ItemTemplate, one for each item.
        /// </summary>
        private static void ShowItems(ItemsView itemsView)
        {
            if (itemsView.ItemsSource == null || itemsView.ItemTemplate == null) return;
            // Creates a view for every item at once, and follows only replacement of ItemsSource,
            // not changes inside it; Xamarin.Forms on Android creates views as items scroll into
            // view and follows collection changes.
            foreach (var item in itemsView.ItemsSource)
            {
                var view = (View)itemsView.ItemTemplate.CreateContent();
                view.BindingContext = item;
                itemsView.AddLogicalChild(view);
            }
        }

        private static IEnumerable<Page> ShownChain(Page page)
        {
            while (page != null)
            {
                yield return page;
                page = page is NavigationPage navigationPage ? navigationPage.CurrentPage
                    : page is TabbedPage tabbedPage ? tabbedPage.CurrentPage
                    : page is FlyoutPage flyoutPage ? flyoutPage.Detail
                    : null;
            }
        }

        /// <summary>
        /// Pages are shown on the main thread, whatever thread changed them.
        /// </summary>
        private void UpdateShownPages()
        {
            if (!Looper.MainLooper.IsCurrentThread)
            {
                Looper.MainLooper.Post(UpdateShownPages);
                return;
            }
            var modal = _application.MainPage.Navigation.ModalStack.LastOrDefault();
            var shown = ShownChain(modal ?? _application.MainPage).ToList();
            foreach (var page in _shownPages.Except(shown).ToList())
            {
                _shownPages.Remove(page);
                ((IPageController)page).SendDisappearing();
            }
            foreach (var page in shown.Where(p => _shownPages.Add(p)))
                ((IPageController)page).SendAppearing();
        }
    }

    namespace AppCompat
    {
        public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
        {
            public TabbedPageRenderer(Context context) : base(context) { }

            /// <summary>
            /// With the bar at the bottom, the first child is a RelativeLayout holding the pages'
            /// frame and then the bar, 56 dp high.
            /// </summary>
            protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
            {
                base.OnElementChanged(e);
                if (e.NewElement.On<PlatformConfiguration.Android>().GetToolbarPlacement() != ToolbarPlacement.Bottom) return;
                var layout = new global::Android.Widget.RelativeLayout(Context);
                // The bar gets no menu items for the child pages, and top placement builds
                // nothing, while Xamarin.Forms adds a tab for each page.
                layout.AddView(new FrameLayout(Context));
                layout.AddView(new BottomNavigationView(Context)
                {
                    Height = (int)(56 * Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density)
                });
                AddView(layout);
            }
        }
    }
}

namespace Xamarin.Essentials
{
    /// <summary>
    /// The Android part of Essentials: nothing to set up on this device.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// Empty, unlike Xamarin.Essentials, which keeps track of the current activity from here.
        /// </summary>
        public static void Init(global::Android.App.Activity activity, Bundle bundle)
        {
        }

        /// <summary>
        /// Empty, so no pending Essentials permission request is ever completed from here, unlike
        /// Xamarin.Essentials.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
