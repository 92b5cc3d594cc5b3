/*
 * Adds one bindable value, SelectedBackgroundColor, to a plain ViewCell, defaulting to
 * Color.Default; the class only stores that colour and has no code of its own that paints the
 * selected row with it.
 */
using Xamarin.Forms;

namespace BelvoVia.UIComponents
{
    /// <summary>
    /// A ViewCell whose selected row takes SelectedBackgroundColor.
    /// </summary>
    public class ExtendedViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(ExtendedViewCell), Color.Default);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}
