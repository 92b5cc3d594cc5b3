/*
 * Code-behind for a content view holding a TitleBar element whose visibility can be switched
 * through a property-changed callback.
 */
using Xamarin.Forms;

namespace BelvoVia.Views
{
    public partial class TitleBarView : ContentView
    {
        public string Visibility { get; set; }

        public TitleBarView()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Casts newValue to bool and applies it directly to TitleBar.IsVisible.
        /// </summary>
        private static void VisibilityPropertyChanged(BindableObject bindAble, object oldValue, object newValue)
        {
            ((TitleBarView)bindAble).TitleBar.IsVisible = (bool)newValue;
        }
    }
}
