/*
 * Defines a Xamarin.Forms page whose constructor builds its layout from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsAndConditionView : ContentPage
	{
		public TermsAndConditionView()
		{
			InitializeComponent();
		}
	}
}
