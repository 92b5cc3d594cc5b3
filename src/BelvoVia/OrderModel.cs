/*
 * Bindable model for one kitchen order as OrderRest builds it: header fields, its item rows in
 * OrderDetailList, and ElapsedStopwatch and ElapsedTimer for tracking elapsed time. Only
 * SelectedItemCount, TimeElapsed, BackColor and OrderDetailList raise PropertyChanged; the rest
 * are plain properties whose later changes bindings will not see.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using Xamarin.Forms;

namespace BELVOVIA
{
    public class OrderModel : INotifyPropertyChanged
    {
        private int selectedItemCount;


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null name is the INotifyPropertyChanged convention for all properties having changed.
        /// </summary>
        void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string ItemName1 { get; set; }

        public string ItemName2 { get; set; }

        public string ItemName3 { get; set; }

        public string Item1Units { get; set; }

        public string Item2Units { get; set; }

        public string Item3Units { get; set; }

        public int OrderId { get; set; }

        public string OrderTime { get; set; }

        public string Comment { get; set; }

        public OrderType OrderType { get; set; }

        public bool HasComment { get; set; }

        public Command OnCellTapped { get; set; }

        /// <summary>
        /// Unless SynchronizingObject is set, System.Timers.Timer raises Elapsed on a thread-pool
        /// thread, so handlers that touch bound properties run off the UI thread.
        /// </summary>
        public Timer ElapsedTimer { get; set; }

        public Stopwatch ElapsedStopwatch { get; set; }

        public int SelectedItemCount
        {
            get
            {
                return selectedItemCount;
            }
            set
            {
                selectedItemCount = value;
                OnPropertyChanged("SelectedItemCount");
            }
        }

        private string timeElapsed;
        /// <summary>
        /// OrderRest starts it at "--:--" until something else writes the elapsed text.
        /// </summary>
        public string TimeElapsed
        {
            get
            {
                return this.timeElapsed;
            }
            set
            {
                timeElapsed = value;
                OnPropertyChanged("TimeElapsed");
            }
        }

        private Color backColor;

        public Color BackColor
        {
            get
            {
                return this.backColor;
            }

            set
            {
                backColor = value;
                OnPropertyChanged("BackColor");
            }
        }

        private ObservableCollection<OrderDetailModel> orderDetailList;

        /// <summary>
        /// Setting a new collection raises OrderDetailList; adding or removing rows raises the
        /// collection's own CollectionChanged instead.
        /// </summary>
        public ObservableCollection<OrderDetailModel> OrderDetailList
        {
            get
            {
                return orderDetailList;
            }

            set
            {
                orderDetailList = value;
                OnPropertyChanged("OrderDetailList");
            }
        }
    }
}
