/*
 * A Xamarin.Forms content view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoDataView : ContentView
    {
        public NoDataView()
        {
            // Builds the XAML-declared children; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
