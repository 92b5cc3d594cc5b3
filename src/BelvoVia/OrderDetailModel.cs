/*
 * Bindable row for one item of an order. Only Count and IsCheckboxSelected raise PropertyChanged,
 * so bindings do not see later changes to the other properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace BELVOVIA
{
    public class OrderDetailModel : INotifyPropertyChanged
    {

        private int count;
        private bool isCheckboxSelected;
        public event PropertyChangedEventHandler PropertyChanged;

        public string SNo { get; set; }

        public string OrderCheckItemID { get; set; }

        public string Content { get; set; }

        public string Quantity { get; set; }

        public string Comment { get; set; }

        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("Count");
            }
        }

        public Color BGColor { get; set; }

        public bool IsCommentVisible { get; set; }

        public bool IsCheckboxSelected
        {
            get
            {
                return isCheckboxSelected;
            }
            set
            {
                isCheckboxSelected = value;
                OnPropertyChanged("IsCheckboxSelected");
            }
        }

        /// <summary>
        /// Callers pass the name explicitly; if it is omitted, CallerMemberName supplies the
        /// calling member's name.
        /// </summary>
        void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
