/*
 * Describes one selectable option as a name, an integer code and three colors. Each color setter
 * raises PropertyChanged with its own property name, so bound visuals restyle as soon as a color
 * is reassigned. OptName and OptCode are plain auto-properties that raise no event, so a later
 * change to them is not pushed to the view.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace BelvoVia.Model
{
    public class ElapsedTimeOptsModel : INotifyPropertyChanged
    {
        #region Properts

            private Color _backgroundColor;
            private Color _textColor;
            private Color _borderColor;

            public Color TextColor
            {
                get => _textColor;
                // There is no equality check, so assigning the same color still raises the event.
                set
                {
                    _textColor = value;
                    OnPropertyChanged(nameof(TextColor));
                }
            }
            public Color BackgroundColor
            {
                get => _backgroundColor;
                set
                {
                    _backgroundColor = value;
                    OnPropertyChanged(nameof(BackgroundColor));
                }
            }
            public Color BorderColor
            {
                get => _borderColor;
                set
                {
                    _borderColor = value;
                    OnPropertyChanged(nameof(BorderColor));
                }
            }
            public string OptName { get; set; }
            public int OptCode { get; set; }
            
            public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Methods

            /// <summary>
            /// Every caller passes nameof, so the reported name stays correct if a property is
            /// renamed. The null default would report a blank name, which binding frameworks treat
            /// as all properties changed.
            /// </summary>
            private void OnPropertyChanged(string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }    

        #endregion
    }
}
