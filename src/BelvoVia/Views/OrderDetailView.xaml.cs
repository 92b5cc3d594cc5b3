/*
 * Shows one order, lets the user tick its rows, and releases or reopens the ticked rows. SetData
 * fills the labels, status colours and item list, and picks a remote printer for open orders. Row
 * checkboxes and a master checkbox keep the IsChecked flags, SelectedItemCount and the action
 * button text in step. Two flags stop the master box and the rows from undoing each other's
 * changes. The release button gathers the ticked rows into a reused list and hands them to
 * PreparedOrderListAction, and a loader stays visible until SetLoaderVisibility or back navigation
 * hides it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BelvoVia.Effects;
using BelvoVia.Enums;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.Services.Rest;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppResources = BelvoVia.Resx.AppResources;

namespace BelvoVia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDetailView
    {
        /// <summary>
        /// Receives the order and its ticked rows on release. The same collection instance is
        /// passed every time and is cleared on the next click or on going back, so a handler that
        /// keeps it will see those later changes.
        /// </summary>
        public Action<OrderModel, ObservableCollection<OrderDetailModel>> PreparedOrderListAction;

        private readonly ObservableCollection<OrderDetailModel> _preparedOrdersList;
        private readonly PrinterRest _printerRest = new PrinterRest();
        private OrderModel _orderModel;
        private PrinterModel _currentPrinter;
        /// <summary>
        /// True while some but not all rows are ticked. The master box handler reads it so that,
        /// when a row untick turns the master box off, the rows still ticked are not cleared.
        /// </summary>
        private bool _notAllChecked;
        /// <summary>
        /// Set while the master handler loops over rows, so ItemCheckBox_CheckedChanged returns
        /// early if row changes raise it during the loop.
        /// </summary>
        private bool _updateAllOrders;

        public OrderDetailView()
        {
            InitializeComponent();
            // SetData later replaces this view model with the order itself.
            BindingContext = new ViewModel.OrderDetailViewModel();
            MinimumWidthRequest = 700;
            _preparedOrdersList = new ObservableCollection<OrderDetailModel>();
        }

        public void SetData(OrderModel orderModel, Color bgColor)
        {
            _orderModel = orderModel;
            // Derived only from OrderType: Release gives true, and every other type gives false.
            _orderModel.IsReleased = orderModel.OrderType == OrderType.Release;
            BackgroundColor = bgColor;
            OrdersList.ItemsSource = orderModel.OrderDetailList;
            BindingContext = _orderModel;
            IdValue.Text = orderModel.OrderCode.ToString();
            OrderTimeValue.Text = orderModel.OrderTime;
            TimeElapsedValue.Text = orderModel.TimeElapsed;
            if (orderModel.OrderType == OrderType.Open)
            {
                LabelPrinterName.IsVisible = true;
                PrinterName.IsVisible = true;
                StatusValue.Text = AppResources.OPEN;
                StatusFrame.BackgroundColor = (Color)Application.Current.Resources["Color6"];

                if (Utility.SelectedRemotePrinterEnabled)
                {
                    // The printer is found by index in RemotePrintersAvailable. For released
                    // orders _currentPrinter keeps whatever value it held before.
                    _currentPrinter = Utility.RemotePrintersAvailable[Utility.SelectedRemotePrintersAvailableId];
                    PrinterName.Text = _currentPrinter.Name;
                }
                else
                {
                    PrinterName.Text = AppResources.PRINTER_NOT_DEFINED;
                }
            }
            else
            {
                // Any order type other than Open is shown as released.
                StatusValue.Text = AppResources.RELEASED;
                StatusFrame.BackgroundColor = (Color)Application.Current.Resources["Color7"];
                PrinterName.Text = "";
                LabelPrinterName.IsVisible = false;
                PrinterName.IsVisible = false;
            }
        }

        public async void OnPreviousPageButtonClicked()
        {
            LoaderLayout.IsVisible = false;
            Loader.IsRunning = false;
            // This also empties the collection last handed to PreparedOrderListAction.
            _preparedOrdersList.Clear();
            CommonCheckbox.IsChecked = false;
            await Navigation.PopAsync();
        }

        public void SetLoaderVisibility(bool show)
        {
            LoaderLayout.IsVisible = show;
            Loader.IsRunning = show;
            // Unticking the master box raises its handler, which clears every row unless
            // _notAllChecked is set.
            CommonCheckbox.IsChecked = false;
        }

        private void CommonCheckbox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (e.Value)
            {
                foreach (var orderDetailItem in _orderModel.OrderDetailList)
                {
                    _updateAllOrders = true;
                    orderDetailItem.IsChecked = true;
                }

                _updateAllOrders = false;
                _notAllChecked = false;
                // After the loop every row is ticked, so this equals the list count; the null
                // check guards only this count, not the loop above it.
                _orderModel.SelectedItemCount = _orderModel.OrderDetailList?.Count(n => n.IsChecked) ?? 0;
            }
            else
            {
                // A partial untick from ItemCheckBox_CheckedChanged sets this flag, so the
                // remaining ticked rows stay as they are.
                if (_notAllChecked)
                    return;
                foreach (var orderDetailItem in _orderModel.OrderDetailList)
                {
                    _updateAllOrders = true;
                    orderDetailItem.IsChecked = false;
                }

                _updateAllOrders = false;
                _notAllChecked = false;
                _orderModel.SelectedItemCount = 0;
            }

            UpdateStatusButton(e.Value);
        }

        private void UpdateStatusButton(bool isChecked)
        {
            // Open versus released is judged from the shown status text, so this relies on SetData
            // having already run.
            if (StatusValue.Text == AppResources.OPEN)
            {
                OpenItemsButton.Text = isChecked
                    ? AppResources.RELEASE_ITENS_BUTTON
                    : AppResources.OPEN_ITEM_BUTTON_TEXT;
            }
            else
            {
                OpenItemsButton.Text =
                    isChecked ? AppResources.REOPEN_ORDERS : AppResources.REOPEN_SELECTED_ORDERS;
            }
        }

        private void ItemCheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (_updateAllOrders) return;
            var orderDetailModel = (OrderDetailModel)((CheckBox)sender).BindingContext;
            // A row whose Content equals its non-empty ComboName is treated as the combo header.
            // Ticking it sets every row with the same ComboId, the header included.
            if (!string.IsNullOrEmpty(orderDetailModel.ComboName) &&
                orderDetailModel.ComboName == orderDetailModel.Content)
            {
                foreach (var item in _orderModel.OrderDetailList)
                {
                    if (item.ComboId == orderDetailModel.ComboId)
                    {
                        item.IsChecked = e.Value;
                    }
                }
            }
            else
            {
                orderDetailModel.IsChecked = e.Value;
            }

            _orderModel.SelectedItemCount = _orderModel.OrderDetailList?.Count(n => n.IsChecked) ?? 0;
            // With 2 of 5 rows ticked, _notAllChecked is true and selectAll is false. With 5 of 5,
            // both flip. With 0 of 5, the master box's unchecked event clears rows that are
            // already unticked. An empty list counts as all selected.
            _notAllChecked = (_orderModel.SelectedItemCount > 0 &&
                              !(_orderModel.OrderDetailList.Count == _orderModel.SelectedItemCount));
            var selectAll = (_orderModel.OrderDetailList.Count == _orderModel.SelectedItemCount);
            // Changing this raises CommonCheckbox_CheckedChanged, so _notAllChecked must be set first to
            // stop a partial untick from clearing every row.
            CommonCheckbox.IsChecked = selectAll;
            UpdateStatusButton(selectAll);
        }

        private void ReleaseItemsButton_OnClicked(object sender, EventArgs e)
        {
            // The prepared list is refilled on each click, so a second release sends only the rows
            // ticked now; ToList fixes the ticked set first.
            _preparedOrdersList.Clear();
            foreach (var item in _orderModel.OrderDetailList.Where(item => item.IsChecked).ToList())
            {
                _preparedOrdersList.Add(item);
            }

            try
            {
                // The printout goes only for open orders and sends the whole order, not just the
                // ticked rows; print errors are swallowed so the release still goes ahead.
                if (Utility.SelectedRemotePrinterEnabled && StatusValue.Text == AppResources.OPEN)
                {
                    try
                    {
                        _printerRest.PostToRemotePrinter(_orderModel, _currentPrinter, null);
                        DependencyService.Get<IToastMessage>().Show(AppResources.PRINTOUT);
                    }                    
                    catch
                    {
                        // ignored
                    }
                }


                // If nothing is ticked, an error toast is shown and the loader stays hidden.
                if (_preparedOrdersList?.Count > 0)
                {
                    LoaderLayout.IsVisible = true;
                    Loader.IsRunning = true;
                    // The loader stays on until SetLoaderVisibility(false) or the back-navigation
                    // method turns it off.
                    PreparedOrderListAction?.Invoke(_orderModel, _preparedOrdersList);
                }
                else
                {
                    DependencyService.Get<IToastMessage>().Show(AppResources.STATUS_ERROR_MESSAGE);
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
