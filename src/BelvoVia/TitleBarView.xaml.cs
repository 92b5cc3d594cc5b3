/*
 * Shows or hides the child element TitleBar through a bool bindable property that defaults to
 * true, with a static change callback applying each new value.
 */
using Xamarin.Forms;

namespace BELVOVIA
{
	public partial class TitleBarView : ContentView
	{
		public string Visibility { get; set; }

		public static readonly BindableProperty VisibilityProperty = BindableProperty.Create(
			propertyName: "Visibility",
			returnType: typeof(bool),
			declaringType: typeof(TitleBarView),
			defaultValue: true,
			propertyChanged: visibilityPropertyChanged);

		public TitleBarView()
		{
			InitializeComponent();
		}
		private static void visibilityPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{

			TitleBarView obj = (TitleBarView)bindable;
			// The callback casts newValue to bool, the property's declared return type, and copies
			// it to the child's visibility.
			obj.TitleBar.IsVisible = (bool)newValue;
		}
	}
}
