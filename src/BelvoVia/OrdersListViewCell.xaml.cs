/*
 * Shows one order and its detail items as child item views, keeping those views in step with the
 * order's detail collection. For open orders, a one-second timer copies the model's stopwatch time
 * into hh:mm:ss text and turns the order red once the minutes part of that time reaches 2.
 * Disposing the timer writes a final time and unhooks its handlers. SetData needs a model whose
 * OrderDetailList is an ObservableCollection, because it binds the model, subscribes to its
 * changes and adds a view for each existing item.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Timers;
using Xamarin.Forms;

namespace BELVOVIA
{
    public partial class OrdersListViewCell : ContentView
    {
        OrderModel OrderModel;
        public OrdersListViewCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            OrderModel = BindingContext as OrderModel;

            if (OrderModel != null && OrderModel.OrderType == OrderType.OPEN)
            {
                // A new timer is made each time the binding context becomes an open order; only
                // the stopwatch holds the elapsed time, the timer just refreshes the text.
                OrderModel.ElapsedTimer = new Timer();
                OrderModel.ElapsedTimer.Interval = 1000;
                OrderModel.ElapsedTimer.Elapsed += ElapsedTime_EventHandler;
                OrderModel.ElapsedTimer.Disposed += TimeDisposed_EventHandler;
                OrderModel.ElapsedTimer.Start();

                ElapsedTimeLabel.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["Color12"];
            }
            else if (OrderModel != null && OrderModel.OrderType == OrderType.RELEASE)
            {
                ElapsedTimeLabel.TextColor = Color.FromHex("#35b05c");
            }
        }

        private void TimeDisposed_EventHandler(object sender, EventArgs e)
        {
            if (OrderModel != null)
            {
                OrderModel.ElapsedTimer.Stop();
                OrderModel.ElapsedStopwatch.Stop();
                // Hours, minutes and seconds are each padded to two digits: 3725 seconds gives
                // 01:02:05.
                TimeSpan ts = TimeSpan.FromSeconds(OrderModel.ElapsedStopwatch.Elapsed.TotalSeconds);
                OrderModel.TimeElapsed = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
                OrderModel.ElapsedTimer.Elapsed -= ElapsedTime_EventHandler;
                OrderModel.ElapsedTimer.Disposed -= TimeDisposed_EventHandler;
                OrderModel.ElapsedTimer = null;
            }
        }

        /// <summary>
        /// The Elapsed event is raised on a timer thread once per second.
        /// </summary>
        void ElapsedTime_EventHandler(object sender, ElapsedEventArgs e)
        {
            TimeSpan ts = TimeSpan.FromSeconds(OrderModel.ElapsedStopwatch.Elapsed.TotalSeconds);
            OrderModel.TimeElapsed = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
            // ts.Minutes is only the minutes part, so the check holds from 00:02:00 but not at
            // 01:00:30; once set, the red color stays.
            if (ts.Minutes > 1)
            {
                OrderModel.BackColor = Color.FromHex("#d92323");
            }
        }

        public void SetData(OrderModel orderModel)
        {

            BindingContext = orderModel;

            ObservableCollection<OrderDetailModel> itemCollection = orderModel.OrderDetailList as ObservableCollection<OrderDetailModel>;

            itemCollection.CollectionChanged += OrderDetailList_CollectionChanged;

            foreach (OrderDetailModel item in itemCollection)
            {
                OrderItemViewCell orderItemViewCell = new OrderItemViewCell();
                orderItemViewCell.SetData(item);
                ItemListLayout.Children.Add(orderItemViewCell);
            }
        }

        void OrderDetailList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                OrderItemViewCell orderItemViewCell = new OrderItemViewCell();
                // The new item is taken from the collection at NewStartingIndex but added at the
                // end of the layout.
                orderItemViewCell.SetData((sender as ObservableCollection<OrderDetailModel>)[e.NewStartingIndex]);

                ItemListLayout.Children.Add(orderItemViewCell);
            }
            else if (e.OldItems != null)
            {
                // The index of the removed item is used directly on the layout's children.
                ItemListLayout.Children.RemoveAt(e.OldStartingIndex);
            }
        }
    }
}
