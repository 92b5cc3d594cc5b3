/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

    namespace BelvoVia.Views
    {
        [XamlCompilation(XamlCompilationOptions.Compile)]
        public partial class TermsAndConditionView : ContentPage
        {

            public TermsAndConditionView()
            {
                // Builds the page from its XAML; named elements stay unset until this returns.
                InitializeComponent();
            }
        }
    }
