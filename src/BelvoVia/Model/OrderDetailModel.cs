/*
 * One displayable line of an order: item text, combo details, comment, check and release state,
 * plus computed style values. Setting ComboName compares the new value with Content and derives
 * FontSize, FontSizeForCell, FontAttr and MarginForCell from that comparison. Content should
 * therefore be set before ComboName, or the styles are based on stale text. Notifying properties
 * report through the shared OnPropertyChanged, and the remaining auto-properties raise nothing.
 */
using System.Runtime.CompilerServices;

using System.ComponentModel;
using Xamarin.Forms;
using BelvoVia.Enums;

namespace BelvoVia.Model
{
    public class OrderDetailModel : INotifyPropertyChanged
    {
        private bool _isChecked;
        private Color _bgColor;
        private bool _isCommentVisible;
        private string _comment;
        private bool _isReleaseOrderOpen;
        private int _count;
        private string _comboName;
        private string _content;
        private int _fontSize;
        private int _fontSizeForCell;
        private FontAttributes _fontAttr;
        private Thickness _marginForCell;
        /// <summary>
        /// Backs ComboObservation. Writing this public field directly skips the setter, so no
        /// PropertyChanged is raised.
        /// </summary>
        public string _comboObservation;
        public event PropertyChangedEventHandler PropertyChanged;
        public string Content
        {
            get => _content; set
            {
                // Changing Content alone does not recompute the combo styles. They keep the result
                // of the last ComboName assignment.
                _content = value;
                OnPropertyChanged();
            }
        }
        public string ComboObservation
        {
            get => _comboObservation;
            set
            {
                _comboObservation = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Quantity and the other auto-properties below raise no event, so a view reads them only
        /// when it first binds.
        /// </summary>
        public double Quantity { get; set; }
        public string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }
        public Color BgColor
        {
            get => _bgColor;
            set
            {
                _bgColor = value;
                OnPropertyChanged("BgColor");
            }
        }
        public bool IsCommentVisible
        {
            get => _isCommentVisible;
            set
            {
                _isCommentVisible = value;
                OnPropertyChanged("IsCommentVisible");
            }
        }
        public string Id { get; set; }
        public OrderType OrderType { get; set; }
        public bool IsCanceled { get; set; }
        public int Count
        {
            get => _count;
            set
            {
                _count = value;
                OnPropertyChanged();
            }
        }
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        public bool IsReleaseOrderOpen
        {
            get => _isReleaseOrderOpen;
            set
            {
                _isReleaseOrderOpen = value;
                OnPropertyChanged();
            }
        }
        public string ComboId { get; set; }
        public string ComboName
        {
            get => _comboName;
            set
            {
                // For example, with Content "Burger", ComboName "Burger" or "--" gives sizes 18
                // and 16, no font attributes and a zero margin. ComboName "Fries" gives 16 and 13,
                // italics and a left margin of 6, so sub-items render smaller and indented. Each
                // style setter raises its own event.
                _comboName = value;
                //define o estilo do FontSize
                FontSize = Content == value || value == "--" ? 18 : 16;
                FontSizeForCell = Content == value || value == "--" ? 16 : 13;
                //define o estilo do FontAttributes
                FontAttr = Content == value || value == "--" ? FontAttributes.None : FontAttributes.Italic;
                //define o estilo do margin
                MarginForCell = Content == value || value == "--" ? new Thickness(0, 0, 0, 0) : new Thickness(6, 0, 0, 0);
                // This is raised after the four style notifications. Through CallerMemberName it
                // reports "ComboName".
                OnPropertyChanged();
            }
        }
        public double ComboQuantity { get; set; }
        public bool IsCombo { get; set; }
        public bool IsSubItem { get; set; }
        public string FontFamily { get; set; }
        public int FontSize
        {
            get => _fontSize;
            set
            {
                _fontSize = value;
                OnPropertyChanged();
            }
        }
        public FontAttributes FontAttr
        {
            get => _fontAttr;
            set
            {
                _fontAttr = value;
                OnPropertyChanged();
            }
        }
        public Thickness MarginForCell
        {
            get => _marginForCell;
            set
            {
                _marginForCell = value;
                OnPropertyChanged();
            }
        }
        public int FontSizeForCell
        {
            get => _fontSizeForCell;
            set
            {
                _fontSizeForCell = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// CallerMemberName makes parameterless calls report the calling property's name at compile
        /// time. The literal names passed by Comment, BgColor, IsCommentVisible and IsChecked match
        /// their properties, so both styles produce the same event.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
