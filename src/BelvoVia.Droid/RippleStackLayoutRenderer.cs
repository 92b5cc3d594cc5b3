/*
 * Gives a RippleStackLayout a clickable Android background with touch feedback, and runs its
 * Command on tap. When the renderer receives a new element, it builds the background once from
 * that element's colours, border and corner radius through RippleEffect. It also unhooks the click
 * handler for the old element and hooks it for the new one, so only one subscription is live.
 */
using Android.Content;
using Android.Views;
using System;
using System.Reflection;
using BelvoVia.Droid;
using BelvoVia.UIComponents;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(RippleStackLayout), typeof(RippleStackLayoutRenderer))]

namespace BelvoVia.Droid
{
    class RippleStackLayoutRenderer : VisualElementRenderer<StackLayout>
    {
        RippleStackLayout RippleStackLayout;
        public RippleStackLayoutRenderer(Context context) : base(context)
        {
        }
        [Obfuscation(Exclude = false, Feature = "-rename")]
        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                this.Click -= OnClick;
            }

            if (e.NewElement != null)
            {
                // The native view must be clickable, or pressed states never trigger and Click
                // never fires.
                this.Clickable = true;
                this.RippleStackLayout = (RippleStackLayout)Element;
                // CornerRadius becomes BorderRadius, which rounds the border stroke and, on older
                // versions, the state backgrounds. The ripple mask keeps its fixed corners.
                this.Background = RippleEffect.GetAdaptiveRippleDrawable(this.RippleStackLayout.ContentBackgroundColor.ToAndroid(),
                                                                         this.RippleStackLayout.PressedBackgroundColor.ToAndroid(),
                                                                         this.RippleStackLayout.HasBorder,
                                                                         this.RippleStackLayout.BorderColor.ToAndroid(),
                                                                         this.RippleStackLayout.CornerRadius, 
                                                                         this.RippleStackLayout.BorderWidth);
                this.Click += OnClick;
            }
        }

        void OnClick(object sender, EventArgs e)
        {
            // CommandParameter is passed through unchanged. With no element or no command, a tap
            // does nothing.
            this.RippleStackLayout?.Command?.Execute(this.RippleStackLayout.CommandParameter);
        }

    }
}
