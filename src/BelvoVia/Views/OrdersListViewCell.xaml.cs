/*
 * Shows one order as a card. Binding an OrderModel picks its background and elapsed-time label
 * colours from application resources. SetData starts a one-second timer for open orders and builds
 * one OrderItemViewCell per order detail, and the detail list's change events keep those child
 * cells in step. The timer handler recomputes the elapsed-time text and colour on each tick
 * through the model held in _orderModel, so SetData sets the binding context before it starts the
 * timer.
 */
using BelvoVia.Enums;
using BelvoVia.Model;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Timers;
using Xamarin.Forms;

namespace BelvoVia.Views
{
    public partial class OrdersListViewCell : ContentView
    {
        /// <summary>
        /// Holds the model from the most recent binding context, or null when that context is not
        /// an OrderModel; the timer handler reads it on every tick.
        /// </summary>
        private OrderModel _orderModel = null;

        public OrdersListViewCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Setting BindingContext in SetData lands here, so the colours are set before any
            // timer tick. Orders that are neither open nor released keep their current colours.
            _orderModel = BindingContext as OrderModel;

            if (_orderModel != null && _orderModel.OrderType == OrderType.Open)
            {
                if (_orderModel.InProduction)
                {
                    _orderModel.BackColor = (Color)Application.Current.Resources["InProductionOrderColor"];
                }
                else
                {
                    _orderModel.BackColor = (Color)Application.Current.Resources["OpenOrderColor"];
                }

                ElapsedTimeLabel.TextColor = (Color)Application.Current.Resources["Color12"];
            }
            if (_orderModel != null && _orderModel.OrderType == OrderType.Release)
            {
                ElapsedTimeLabel.TextColor = (Color)Application.Current.Resources["Color18"];
            }

        }

        private void TimeDisposed_EventHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised each second by the timer that SetData starts; the order type is checked again
        /// here instead of being assumed open.
        /// </summary>
        private void ElapsedTime_EventHandler(object sender, ElapsedEventArgs e)
        {
            TimeSpan elapsedTime = DateTime.Now - _orderModel.OrderDateTime;
            // Hours are not wrapped at 24, so 1 day 2 h 3 min 4 s shows as "26:03:04".
            _orderModel.TimeElapsed = $"{(int)elapsedTime.TotalHours:D2}:{elapsedTime.Minutes:D2}:{elapsedTime.Seconds:D2}";

            // An order counts as late from six whole minutes on: 5 min 59 s gives Minutes 5 and
            // keeps the open colour, while 6 min 0 s turns late. Late orders get the late colour,
            // except open orders in production, which keep the production colour.
            if (elapsedTime.TotalHours >= 1 || elapsedTime.Minutes > 5)
            {
                if (_orderModel.InProduction)
                {
                    if (_orderModel.OrderType == OrderType.Open)
                    {
                        _orderModel.BackColor = (Color)Application.Current.Resources["InProductionOrderColor"];
                    }
                    else
                    {
                        _orderModel.BackColor = (Color)Application.Current.Resources["ToLateOrderColor"];
                    }
                }
                else
                {
                    _orderModel.BackColor = (Color)Application.Current.Resources["ToLateOrderColor"];
                }
            }
            else
            {
                // Before that point, an open order in production shows the production colour and
                // every other order shows the open colour.
                if (_orderModel.InProduction)
                {
                    if (_orderModel.OrderType == OrderType.Open)
                    {
                        _orderModel.BackColor = (Color)Application.Current.Resources["InProductionOrderColor"];
                    }
                    else
                    {
                        _orderModel.BackColor = (Color)Application.Current.Resources["OpenOrderColor"];
                    }
                }
                else
                {
                    _orderModel.BackColor = (Color)Application.Current.Resources["OpenOrderColor"];
                }
            }

        }

        public void SetData(OrderModel orderModel)
        {
            // Assigning the context runs OnBindingContextChanged, which fills _orderModel before
            // the timer below can tick.
            BindingContext = orderModel;
            // An open order's elapsed time ticks each second; OrdersViewModel disposes the timer
            // when the order is released.
            if (orderModel.OrderType == OrderType.Open && orderModel.ElapsedTimer == null)
            {
                // The null check keeps a second SetData call for the same model from adding
                // another timer.
                orderModel.ElapsedTimer = new Timer { Interval = 1000 };
                orderModel.ElapsedTimer.Elapsed += ElapsedTime_EventHandler;
                orderModel.ElapsedTimer.Disposed += TimeDisposed_EventHandler;
                orderModel.ElapsedTimer.Start();
            }

            ObservableCollection<OrderDetailModel> list = orderModel.OrderDetailList;
            list.CollectionChanged += OrderDetailList_CollectionChanged;

            // Children are added in list order, which gives the one-to-one match that the change
            // handler depends on.
            foreach (var item in list)
            {
                var itemViewCell = new OrderItemViewCell();
                itemViewCell.SetData(item);
                ItemListLayout.Children.Add(itemViewCell);
            }
        }

        private void OrderDetailList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Layout changes are posted to the main thread, since the list may be changed from
            // another thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // A Reset event carries no OldItems or NewItems, so only this clear runs.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    ItemListLayout.Children.Clear();
                }
                // This relies on the layout's children matching the list one to one and in the
                // same order; a replaced row is removed before its successor goes in at its index.
                if (e.OldItems != null)
                {
                    ItemListLayout.Children.RemoveAt(e.OldStartingIndex);
                }
                if (e.NewItems != null)
                {
                    var itemViewCell = new OrderItemViewCell();
                    // The item comes with the event, since the list may have changed again by now.
                    itemViewCell.SetData((OrderDetailModel)e.NewItems[0]);

                    // For a Move from index 1 to 3, the row is removed at 1 above and a new cell
                    // for the same item is inserted at 3.
                    ItemListLayout.Children.Insert(e.NewStartingIndex, itemViewCell);
                }
            });
        }
    }
}
