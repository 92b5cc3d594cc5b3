/*
 * Represents one order as a bindable view model: the setters of the display-driven properties
 * raise PropertyChanged with their own names so bound views refresh, while the remaining
 * auto-properties raise nothing when changed. It carries the order's identifiers, customer and
 * origin text, delivery data, detail list, elapsed-time text and background color, plus a Timer
 * and a Command that outside code assigns. InProduction depends on OrderType, so OrderType must be
 * set first; changing OrderType later neither recomputes nor notifies InProduction.
 */
using BelvoVia.Enums;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Timers;
using Xamarin.Forms;

namespace BelvoVia.Model
{
    public class OrderModel : INotifyPropertyChanged
    {
        bool _inProduction;
        /// <summary>
        /// This field is public, so writing it directly skips IsReleased and raises no
        /// notification.
        /// </summary>
        public bool _isReleased;
        int _selectedItemCount;
        string _platformCode;
        string _typeOfDelivery;
        bool _isToGo;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Calling with no name passes null, which listeners conventionally read as every property
        /// having changed.
        /// </summary>
        void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public Guid OrderId { get; set; }
        public Guid OrderCheckId { get; set; }
        public int OrderCode { get; set; }
        public string PosDescription { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// OrderTime is plain text, so any formatting happens before assignment, and it raises no
        /// notification when changed.
        /// </summary>
        public string OrderTime { get; set; }
        public int SelectedItemCount
        {
            get => _selectedItemCount;
            set
            {
                _selectedItemCount = value;
                OnPropertyChanged("SelectedItemCount");
            }
        }
        public string Comment { get; set; }
        public OrderType OrderType { get; set; }
        
        private string _timeElapsed;
        public string TimeElapsed
        {
            get => _timeElapsed;
            set
            {
                _timeElapsed = value;
                // Notifying on each write lets views show a new elapsed value whenever it is
                // replaced.
                OnPropertyChanged("TimeElapsed");
            }
        }

        private Color _backColor;
        public Color BackColor {
            get => _backColor;
            set {
                _backColor = value;
                OnPropertyChanged("BackColor");
            }
        }
        public bool IsReleased
        {
            get => _isReleased;
            set
            {
                _isReleased = value;
                OnPropertyChanged("IsReleased");
            }
        }
        /// <summary>
        /// HasComment is set separately from Comment; nothing here keeps the two consistent.
        /// </summary>
        public bool HasComment { get; set; }
        private ObservableCollection<OrderDetailModel> _orderDetailList;
        /// <summary>
        /// Replacing the whole list notifies here; adding or removing items is reported instead by
        /// the collection's own CollectionChanged.
        /// </summary>
        public ObservableCollection<OrderDetailModel> OrderDetailList
        {
            get => _orderDetailList;
            set
            {
                _orderDetailList = value;
                OnPropertyChanged("OrderDetailList");
            }
        }
        public string OriginType { get; set; }
        public string Origin { get; set; }
        public bool InProduction
        {
            get => _inProduction;
            set
            {
                // The value is kept only while OrderType is Open; otherwise false is stored, so
                // setting true on a Release order stores false yet still raises InProduction.
                _inProduction = OrderType == OrderType.Open ? value : false;
                OnPropertyChanged("InProduction");
            }
        }

        /// <summary>
        /// Notifies under the name PlataformCode, which bindings must match exactly.
        /// </summary>
        public string PlataformCode { 
            get => _platformCode;
            set
            {
                _platformCode = value;
                OnPropertyChanged("PlataformCode");
            }
        }
        public string TypeOfDelivery
        {
            get => _typeOfDelivery;
            set
            {
                _typeOfDelivery = value;
                OnPropertyChanged("TypeOfDelivery");
            }
        }
        public bool IsToGo
        {
            get => _isToGo;
            set
            {   _isToGo = value;
                OnPropertyChanged("IsToGo");
            }
        }
        public string IfoodShortCode { get; set; }
        public DateTime? DeliveryDateTime { get; set; }
        public string CreatedBy { get; set; }
        public string Observation { get; set; }
        public int OrderCheckCode { get; set; }
        public int OrderCheckTableCode { get; set; }
        /// <summary>
        /// PackageType defaults to Delivery, the first PackageTypes member, when not assigned.
        /// </summary>
        public PackageTypes PackageType { get; set; }
        public string PasswordOrder { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread by default, not the UI
        /// thread.
        /// </summary>
        public Timer ElapsedTimer { get; set; }
        /// <summary>
        /// Stays null until outside code assigns a Command.
        /// </summary>
        public Command OnCellTapped { get; set; }
        /// <summary>
        /// Unlike DeliveryDateTime, this is not nullable, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime OrderDateTime { get; set; }
    }
}
