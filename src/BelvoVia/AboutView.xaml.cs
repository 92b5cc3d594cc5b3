/*
 * Xamarin.Forms page whose constructor only builds the content declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
    public partial class AboutView : ContentPage
    {
        public AboutView()
        {
            // Builds the XAML-declared controls, so named elements exist only afterwards.
            InitializeComponent();
        }
    }
}
