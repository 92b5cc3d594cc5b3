/*
 * Applies a CustomLabel's font family and padding to the native Android TextView when the renderer
 * gets a new element. The typeface is looked up by name through CustomFontImplementation.Instance,
 * then the padding is set, and any failure is only written to the console.
 */
using Android.Content;
using System;
using BelvoVia.Droid;
using BelvoVia.UIComponents;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomLabel), typeof(CustomLabelRenderer))]

namespace BelvoVia.Droid
{
    class CustomLabelRenderer : LabelRenderer
    {
        Android.Widget.TextView control;
        CustomLabel customLabel;

        public CustomLabelRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            // The base call runs first so that Control holds the native TextView before it is read
            // below.
            base.OnElementChanged(e);

            // NewElement is null when the renderer is detached, and then nothing is applied.
            if (e.NewElement != null)
            {
                try
                {
                    // Any exception, such as a non-CustomLabel element, is only logged and also
                    // skips the padding.
                    control = Control;
                    customLabel = Element as CustomLabel;
                    control.Typeface = CustomFontImplementation.Instance.GetFontByName(customLabel.LabelFontFamily);

                    // Thickness doubles are truncated and applied as raw pixels, e.g. 4.7 becomes
                    // 4.
                    control.SetPadding((int)customLabel.LabelPadding.Left, (int)customLabel.LabelPadding.Top, (int)customLabel.LabelPadding.Right, (int)customLabel.LabelPadding.Bottom);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
