/*
 * A reusable Xamarin.Forms view, with its XAML compiled at build time, that exposes two bindable
 * command properties for a retry action and a cancel action. A page or view model binds its own
 * commands to them. Both default to null and flow one way, from the binding source into the view.
 */
using System.IO;
using System.Windows.Input;
using Akavache;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace BelvoVia.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarningMessage : ContentView
    {
        /// <summary>
        /// Registered under the name "TryAgainCommand" so that XAML bindings resolve it; one-way
        /// means the view never pushes a value back to the source.
        /// </summary>
        public static readonly BindableProperty TryAgainCommandProperty =
            BindableProperty.Create(
                propertyName: nameof(TryAgainCommand),
                returnType: typeof(ICommand),
                declaringType: typeof(WarningMessage),
                defaultValue: default(ICommand),
                defaultBindingMode: BindingMode.OneWay
            );

        /// <summary>
        /// The wrapper reads and writes the bindable store, so a binding and a direct assignment
        /// share one value.
        /// </summary>
        public ICommand TryAgainCommand
        {
            get { return (ICommand)GetValue(TryAgainCommandProperty); }
            set { SetValue(TryAgainCommandProperty, value); }
        }

        public static readonly BindableProperty CancelCommandProperty =
            BindableProperty.Create(
                propertyName: nameof(CancelCommand),
                returnType: typeof(ICommand),
                declaringType: typeof(WarningMessage),
                defaultValue: default(ICommand),
                defaultBindingMode: BindingMode.OneWay
            );

        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public WarningMessage()
        {
            // This builds the child elements from the compiled XAML, and it must run before any of
            // them are used.
            InitializeComponent();
        }
    }
}
