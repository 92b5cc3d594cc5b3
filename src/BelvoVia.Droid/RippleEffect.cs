/*
 * Builds touch-feedback backgrounds for Android views. On API 23 and above,
 * GetAdaptiveRippleDrawable returns a RippleDrawable in pressedColor, bounded by a small rounded
 * mask and optionally layered with a stroked border. On older versions it falls back to
 * GetStateListDrawable, which shows pressedColor while the view is pressed, focused or activated
 * and normalColor otherwise. A missing border colour becomes transparent.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Java.Util;

namespace BelvoVia.Droid
{
    public class RippleEffect
    {
        public static Drawable GetAdaptiveRippleDrawable(Android.Graphics.Color normalColor,
                                                        Android.Graphics.Color pressedColor, bool HasBorder = false, Android.Graphics.Color? BorderColor = null, float BorderRadius = 3, int BorderWidth = 1)
        {
            // LollipopMr1 is API 22, so only API 23 and later take the ripple path.
            if (Build.VERSION.SdkInt > BuildVersionCodes.LollipopMr1)
            {
                // The content layer is null. normalColor therefore reaches only the mask, which
                // bounds the ripple but is not itself drawn.
                RippleDrawable rippleDrawable = new RippleDrawable(ColorStateList.ValueOf(pressedColor), null, GetRippleMask(normalColor));

                if (HasBorder)
                {
                    GradientDrawable gradientDrawable = new GradientDrawable();
                    gradientDrawable.SetShape(ShapeType.Rectangle);
                    gradientDrawable.SetStroke(BorderWidth, BorderColor ?? Android.Graphics.Color.Transparent);
                    gradientDrawable.SetCornerRadius(BorderRadius);
                    // The border is added as an extra layer with no fill colour, so only its
                    // stroke shows over the ripple.
                    rippleDrawable.AddLayer(gradientDrawable);
                }
                return rippleDrawable;
            }
            else
            {
                return GetStateListDrawable(normalColor, pressedColor, HasBorder, BorderColor, BorderRadius, BorderWidth);
            }
        }

        static Drawable GetRippleMask(Android.Graphics.Color color)
        {
            // RoundRectShape takes eight values, an x and a y radius for each of the four corners.
            // Filling them all with 3 gives every corner a 3-pixel radius, whatever BorderRadius
            // is.
            float[] outerRadii = new float[8];
            Arrays.Fill(outerRadii, 3);

            RoundRectShape r = new RoundRectShape(outerRadii, null, null);
            ShapeDrawable shapeDrawable = new ShapeDrawable(r);
            shapeDrawable.Paint.Color = color;
            return shapeDrawable;
        }

        public static StateListDrawable GetStateListDrawable(Android.Graphics.Color normalColor, Android.Graphics.Color pressedColor, bool HasBorder = false, Android.Graphics.Color? BorderColor = null, float BorderRadius = 3, int BorderWidth = 1)
        {
            StateListDrawable states;
            if (HasBorder)
            {
                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetShape(ShapeType.Rectangle);
                gradientDrawable.SetStroke(BorderWidth, BorderColor ?? Android.Graphics.Color.Transparent);
                gradientDrawable.SetCornerRadius(BorderRadius);
                gradientDrawable.SetColor(pressedColor);
                states = new StateListDrawable();
                // StateListDrawable uses the first state set that matches, so the pressed-like
                // states are added first and share one drawable.
                states.AddState(new int[] { Android.Resource.Attribute.StatePressed }, gradientDrawable);
                states.AddState(new int[] { Android.Resource.Attribute.StateFocused }, gradientDrawable);
                states.AddState(new int[] { Android.Resource.Attribute.StateActivated }, gradientDrawable);
                // The resting state gets a drawable of its own, so the one above keeps pressedColor.
                GradientDrawable normalDrawable = new GradientDrawable();
                normalDrawable.SetShape(ShapeType.Rectangle);
                normalDrawable.SetStroke(BorderWidth, BorderColor ?? Android.Graphics.Color.Transparent);
                normalDrawable.SetCornerRadius(BorderRadius);
                normalDrawable.SetColor(normalColor);
                // The empty state set matches any state, so it must be added last, or it would
                // hide the entries above it.
                states.AddState(new int[] { }, normalDrawable);
            }
            else
            {
                states = new StateListDrawable();
                // Without a border, each state gets a plain ColorDrawable that fills the whole
                // view with square corners.
                states.AddState(new int[] { Android.Resource.Attribute.StatePressed }, new ColorDrawable(pressedColor));
                states.AddState(new int[] { Android.Resource.Attribute.StateFocused }, new ColorDrawable(pressedColor));
                states.AddState(new int[] { Android.Resource.Attribute.StateActivated }, new ColorDrawable(pressedColor));
                states.AddState(new int[] { }, new ColorDrawable(normalColor));
            }

            return states;
        }
    }
}
