/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; its constructor only
 * loads that markup.
 */
using BelvoVia.Model;
using BelvoVia.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelvoVia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : ContentPage
    {
        public MasterPage()
        {
            InitializeComponent();
        }
    }
}
