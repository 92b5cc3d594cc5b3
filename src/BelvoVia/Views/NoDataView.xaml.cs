/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in its XAML.
 */
using BelvoVia.Resx;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace BelvoVia.Views
{
    public partial class NoDataView : ContentView
    {
        public NoDataView()
        {
            // Builds the XAML-declared elements, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}
