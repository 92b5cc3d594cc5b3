/*
 * Declares the bindable values for a tappable, bordered and rounded layout: a command and its
 * parameter, the content, pressed and border colours, a border switch and width, and a corner
 * radius. Each CLR property is a plain GetValue and SetValue wrapper, so bindings and direct sets
 * share one store. Nothing in this class reacts to these values, runs Command or draws anything;
 * it only holds them.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BelvoVia.UIComponents
{
    /// <summary>
    /// A StackLayout that runs Command on a tap, with press feedback in PressedBackgroundColor;
    /// the tap and the ripple come from the platform's RippleStackLayoutRenderer.
    /// </summary>
    public class RippleStackLayout : StackLayout
    {
        /// <summary>
        /// Null by default, so a layout that has no Command bound has nothing to run.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(RippleStackLayout), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(RippleStackLayout), null);

        /// <summary>
        /// Transparent by default, so unless it is set, whatever lies behind the layout shows
        /// through its content area.
        /// </summary>
        public static readonly BindableProperty ContentBackgroundColorProperty =
            BindableProperty.Create(nameof(ContentBackgroundColor), typeof(Color), typeof(RippleStackLayout), Color.Transparent);

        public static readonly BindableProperty PressedBackgroundColorProperty =
            BindableProperty.Create(nameof(PressedBackgroundColor), typeof(Color), typeof(RippleStackLayout), Color.LightGray);

        /// <summary>
        /// Off by default; with HasBorder turned on and nothing else set, the border values read
        /// back are width 1 and a transparent colour.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty =
            BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(RippleStackLayout), false);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(RippleStackLayout), Color.Transparent);

        /// <summary>
        /// The default has to be written as 3f: the property is declared as float, Xamarin.Forms
        /// rejects a default that doesn't match the declared type, and the getter's (float)
        /// unboxing would fail on a boxed int.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(RippleStackLayout), 3f);

        /// <summary>
        /// An int, unlike CornerRadius, with a default of 1.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(RippleStackLayout), 1);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Any object; it is stored as given and not checked against Command.
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public Color ContentBackgroundColor
        {
            get { return (Color)GetValue(ContentBackgroundColorProperty); }
            set { SetValue(ContentBackgroundColorProperty, value); }
        }

        public Color PressedBackgroundColor
        {
            get { return (Color)GetValue(PressedBackgroundColorProperty); }
            set { SetValue(PressedBackgroundColorProperty, value); }
        }

        public bool HasBorder
        {
            get { return (bool)GetValue(HasBorderProperty); }
            set { SetValue(HasBorderProperty, value); }
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public float CornerRadius
        {
            get { return (float)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public int BorderWidth
        {
            get { return (int)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
    }
}
