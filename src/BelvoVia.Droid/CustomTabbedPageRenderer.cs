/*
 * Reports the pixel height of a CustomTabbedPage's Android bottom navigation bar to the page's
 * Command, once. OnAttachedToWindow finds the bar in the native view tree. The next element
 * property change after the bar has a positive height passes that height to the command, then sets
 * a flag so it is never sent again.
 */
using Android.Content;
using Android.Support.Design.Widget;
using Android.Widget;
using System;
using System.ComponentModel;
using BelvoVia.Droid;
using BelvoVia.UIComponents;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(CustomTabbedPage), typeof(CustomTabbedPageRenderer))]

namespace BelvoVia.Droid
{
    class CustomTabbedPageRenderer : TabbedPageRenderer
    {
        BottomNavigationView bottomNavigationView;
        bool IsHeightAssigned;

        public CustomTabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Height stays 0 until the bar has been laid out, so early property changes are
            // skipped rather than reporting zero.
            if (bottomNavigationView?.Height > 0 && !IsHeightAssigned)
            {
                (Element as CustomTabbedPage).Command?.Execute(bottomNavigationView.Height);
                IsHeightAssigned = true;
            }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            try
            {
                // This assumes the first child is a RelativeLayout whose second child is the
                // bottom bar. If the layout differs, the exception is only logged and the field
                // stays null, so no height is ever reported.
                var layoutGroup = (Android.Widget.RelativeLayout)ViewGroup.GetChildAt(0);
                bottomNavigationView = (BottomNavigationView)layoutGroup.GetChildAt(1);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception  : " + ex);
            }
        }
    }
}
