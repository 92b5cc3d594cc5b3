/*
 * Builds a centred, rounded frame that holds a grey ActivityIndicator above a centred label. Its
 * two bindable properties push each change straight into that frame and label through their change
 * callbacks.
 */
using Xamarin.Forms;

namespace BelvoVia.UIComponents
{
    /// <summary>
    /// A running activity indicator with a text under it, in a frame shown while
    /// IndicatorFrameVisibility is true.
    /// </summary>
    public class LoadingIndicator : ContentView
    {
        /// <summary>
        /// The callback sets the frame's IsVisible directly, and it fires only on a change, so the
        /// frame is built hidden to match the false default.
        /// </summary>
        public static readonly BindableProperty IndicatorFrameVisibilityProperty =
            BindableProperty.Create(nameof(IndicatorFrameVisibility), typeof(bool), typeof(LoadingIndicator), false,
                propertyChanged: (bindable, oldValue, newValue) => ((LoadingIndicator)bindable)._frame.IsVisible = (bool)newValue);

        /// <summary>
        /// Text reaches the label only through this callback, so the label stays blank until
        /// TextLoading is set to something other than the empty default.
        /// </summary>
        public static readonly BindableProperty TextLoadingProperty =
            BindableProperty.Create(nameof(TextLoading), typeof(string), typeof(LoadingIndicator), string.Empty,
                propertyChanged: (bindable, oldValue, newValue) => ((LoadingIndicator)bindable)._label.Text = (string)newValue);

        private readonly Frame _frame;
        /// <summary>
        /// Created in the field initializer, before the constructor runs, so it already exists when
        /// the constructor places it in the frame.
        /// </summary>
        private readonly Label _label = new Label { HorizontalTextAlignment = TextAlignment.Center };

        public LoadingIndicator()
        {
            // The indicator is created running and is never stopped; hiding the frame is what
            // takes it off screen.
            _frame = new Frame
            {
                IsVisible = false,
                CornerRadius = 10,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    Children = { new ActivityIndicator { IsRunning = true, Color = Color.Gray }, _label }
                }
            };
            Content = _frame;
        }

        public bool IndicatorFrameVisibility
        {
            get { return (bool)GetValue(IndicatorFrameVisibilityProperty); }
            set { SetValue(IndicatorFrameVisibilityProperty, value); }
        }

        public string TextLoading
        {
            get { return (string)GetValue(TextLoadingProperty); }
            set { SetValue(TextLoadingProperty, value); }
        }
    }
}
