// Stand-in for Android (Mono.Android): the members the app's Android head calls, on a device
// that is not there. Only the values that are read back are kept; nothing is drawn. The device's
// Wi-Fi address is 127.0.0.1, so the app's network scan stays on loopback.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Views;

namespace Android
{
    public partial class Resource
    {
        public class Attribute
        {
            public const int StateActivated = 16843518;
            public const int StateFocused = 16842908;
            public const int StatePressed = 16842919;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : System.Attribute
    {
    }

    public static class ResourceIdManager
    {
        // The app's resource ids are final on this device: nothing to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.Lang
{
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }
}

namespace Java.Util
{
    public static class Arrays
    {
        public static void Fill(float[] array, float value)
        {
            for (int i = 0; i < array.Length; i++) array[i] = value;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        LollipopMr1 = 22,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at P in this stub, so version checks always take the P path; on a device
            /// SdkInt is the API level of the system it runs on.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    /// <summary>
    /// The main thread's message loop: actions posted to it run one at a time on that thread,
    /// which also carries a SynchronizationContext that posts back to it, as on the device.
    /// </summary>
    public sealed class Looper
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;

        private Looper()
        {
            _thread = new Thread(Loop) { Name = "main", IsBackground = true };
        }

        public static Looper MainLooper { get; private set; }

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        public static Looper PrepareMainLooper()
        {
            MainLooper = new Looper();
            MainLooper._thread.Start();
            return MainLooper;
        }

        /// <summary>
        /// False, and the action dropped, once the loop has quit, as a device's Handler does.
        /// </summary>
        public bool Post(Action action)
        {
            try
            {
                _queue.Add(action);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Actions already queued still run before the loop ends, as with Android's quitSafely,
        /// whereas Android's quit drops pending messages; any Post after this returns false.
        /// </summary>
        public void Quit() => _queue.CompleteAdding();

        public void Join() => _thread.Join();

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // A throwing action is printed and the loop moves on to the next one; on
                    // Android, an uncaught exception on the main thread ends the process.
                    Console.WriteLine($"FATAL EXCEPTION: main: {e}");
                }
            }
        }

        private class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper) => _looper = looper;

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread) d(state);
                else
                {
                    using (var done = new ManualResetEventSlim())
                    {
                        _looper.Post(() => { try { d(state); } finally { done.Set(); } });
                        done.Wait();
                    }
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string WifiService = "wifi";

        /// <summary>
        /// The folder the app was installed to (its assembly's), holding Assets/ and Resources/.
        /// </summary>
        internal static string AppFolder { get; set; }

        internal static Assembly AppAssembly { get; set; }

        public AssetManager Assets => new AssetManager(System.IO.Path.Combine(AppFolder, "Assets"));

        /// <summary>
        /// In this stub only the Wi-Fi name gives a service, with a new WifiManager on each call,
        /// and every other name gives null; Android returns a service for each name it supports.
        /// </summary>
        public object GetSystemService(string name) => name == WifiService ? new Android.Net.Wifi.WifiManager() : null;

        /// <summary>
        /// Reads a colour resource: the id's name from the app's Resource.Color, its value from
        /// Resources/values/colors.xml.
        /// </summary>
        internal int GetColor(int id)
        {
            var colors = AppAssembly.GetTypes().First(t => t.Name == "Color" && t.DeclaringType?.Name == "Resource");
            var name = colors.GetFields().First(f => (int)f.GetValue(null) == id).Name;
            var xml = XDocument.Load(System.IO.Path.Combine(AppFolder, "Resources", "values", "colors.xml"));
            var value = xml.Root.Elements("color").First(e => (string)e.Attribute("name") == name).Value.Trim();
            var argb = Convert.ToUInt32(value.TrimStart('#'), 16);
            // An id or colour name that isn't found throws InvalidOperationException from First,
            // where Android throws Resources.NotFoundException. Values of up to seven characters
            // get full alpha: #3366CC becomes 0xFF3366CC.
            return (int)(value.Length <= 7 ? argb | 0xFF000000 : argb);
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum ScreenOrientation
    {
        User = 2
    }

    public enum Permission
    {
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        internal AssetManager(string root) => Root = root;

        internal string Root { get; }
    }

    public class ColorStateList
    {
        private ColorStateList(Color color) => DefaultColor = color.ToArgb();

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Color color) => new ColorStateList(color);
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : System.Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        public virtual void SetTheme(int resid)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}

namespace Android.Views
{
    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public class Window
    {
        /// <summary>
        /// Always true in this stub, however late it is called; Android returns whether the feature
        /// is on and throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        public void SetStatusBarColor(Color color)
        {
        }
    }

    public class View
    {
        public View(Context context) => Context = context;

        public Context Context { get; }

        public event EventHandler Click;

        public bool Clickable { get; set; }

        public Drawable Background { get; set; }

        public int Height { get; internal set; }

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        internal void DispatchAttachedToWindow() => OnAttachedToWindow();
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public void AddView(View child) => _children.Add(child);

        /// <summary>
        /// An index past the end gives null, as on Android, but a negative index throws here where
        /// Android gives null.
        /// </summary>
        public View GetChildAt(int index) => index < _children.Count ? _children[index] : null;
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Long
    }

    public class Toast
    {
        private readonly string _text;

        private Toast(string text) => _text = text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// This device's screen is its output.
        /// </summary>
        public void Show() => Console.WriteLine($"toast: {_text}");
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public Typeface Typeface { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }
}

namespace Android.Support.Design.Widget
{
    public class BottomNavigationView : Android.Widget.FrameLayout
    {
        public BottomNavigationView(Context context) : base(context) { }
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.GetColor(id);
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo
    {
        /// <summary>
        /// The address as Android gives it: an int whose lowest byte is the first part.
        /// </summary>
        public int IpAddress => BitConverter.ToInt32(System.Net.IPAddress.Loopback.GetAddressBytes(), 0);
    }

    public class WifiManager
    {
        public WifiInfo ConnectionInfo { get; } = new WifiInfo();
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb) => _argb = argb;

        public Color(byte r, byte g, byte b, byte a) => _argb = (a << 24) | (r << 16) | (g << 8) | b;

        public static Color Transparent => new Color(0);

        public int ToArgb() => _argb;
    }

    public class Paint
    {
        public Color Color { get; set; }
    }

    public class RectF
    {
    }

    public class Typeface
    {
        private Typeface(string path) => Path = path;

        public string Path { get; }

        /// <summary>
        /// Reads the font from the app's assets; an asset that isn't there throws, as on a device.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            if (!File.Exists(System.IO.Path.Combine(mgr.Root, path)))
                throw new Java.Lang.RuntimeException($"Font asset not found {path}");
            return new Typeface(path);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType
    {
        Rectangle
    }

    public class Drawable
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
        }
    }

    public class LayerDrawable : Drawable
    {
        public void AddLayer(Drawable drawable)
        {
        }
    }

    public class RippleDrawable : LayerDrawable
    {
        public RippleDrawable(ColorStateList color, Drawable content, Drawable mask) => Color = color;

        public ColorStateList Color { get; }
    }

    public class GradientDrawable : Drawable
    {
        public void SetShape(ShapeType shape)
        {
        }

        public void SetStroke(int width, Color color)
        {
        }

        public void SetCornerRadius(float radius)
        {
        }

        public void SetColor(Color color)
        {
        }
    }

    public class StateListDrawable : Drawable
    {
        public void AddState(int[] stateSet, Drawable drawable)
        {
        }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shape shape)
        {
        }

        public Paint Paint { get; } = new Paint();
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public class Shape
    {
    }

    public class RoundRectShape : Shape
    {
        public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii)
        {
        }
    }
}
