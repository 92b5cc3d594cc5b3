/*
 * A Xamarin.Forms content page whose constructor only calls InitializeComponent to set itself up.
 */
using BelvoVia.Resx;
using BelvoVia.UIComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelvoVia.Views
{
	public partial class AboutView : global::Xamarin.Forms.ContentPage
	{
		public AboutView()
		{
			InitializeComponent();
		}
	}
}
