/*
 * Label subclass adding two bindable properties, a font family and a padding, which this class
 * only stores; nothing here applies them to the label's own text or layout.
 */
using Xamarin.Forms;

namespace BelvoVia.UIComponents
{
    public class CustomLabel : Label
    {
        /// <summary>
        /// Defaults to the FONT_REGULAR string resource, and bindings default to OneWay.
        /// </summary>
        public static readonly BindableProperty LabelFontFamilyProperty =
            BindableProperty.Create("LabelFontFamily",
                                    typeof(string),
                                    typeof(CustomLabel),
                                    Resx.AppResources.FONT_REGULAR,
                                    BindingMode.OneWay);

        /// <summary>
        /// Defaults to zero on all sides; bindings default to TwoWay, so a binding also writes a
        /// changed value back to its source.
        /// </summary>
        public static readonly BindableProperty LabelPaddingProperty =
            BindableProperty.Create("LabelPadding",
                                    typeof(Thickness),
                                    typeof(CustomLabel),
                                     new Thickness(0,0,0,0),
                                    BindingMode.TwoWay);

        public CustomLabel()
        {
        }

       public string LabelFontFamily
        {
            get { return (string)GetValue(LabelFontFamilyProperty); }
            set { SetValue(LabelFontFamilyProperty, value); }
        }

        public Thickness LabelPadding
        {
            get { return (Thickness)GetValue(LabelPaddingProperty); }
            set { SetValue(LabelPaddingProperty, value); }
        }
    }
}
