using BELVOVIA.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BELVOVIA.Resx;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDetailView : ContentPage
    {
        public Action<OrderModel, ObservableCollection<OrderDetailModel>> PreparedOrderListAction;
        ObservableCollection<OrderDetailModel> PreparedOrdersList;
        OrderModel OrderModel;
        public ObservableCollection<OrderDetailModel> OrderDetails { get; set; }

        public OrderDetailView()
        {
            InitializeComponent();
            PreparedOrdersList = new ObservableCollection<OrderDetailModel>();
        }

        public void SetData(OrderModel orderModel, Color BGColor)
        {
            OrderModel = orderModel;
            // Picks left behind by the back button belong to the previous order.
            this.PreparedOrdersList.Clear();
            this.BackgroundColor = BGColor;
            OrderDetails = orderModel.OrderDetailList;
            OrdersList.ItemsSource = OrderDetails;
            this.BindingContext = OrderModel;
            this.IDValue.Text = orderModel.OrderId.ToString();
            this.OrderTimeValue.Text = orderModel.OrderTime;
            this.TimeElapsedValue.Text = orderModel.TimeElapsed;

            // Only RELEASE orders switch the button to reopening; every other type gets the XAML
            // release text and colour back.
            if (orderModel.OrderType == OrderType.RELEASE)
            {
                this.StatusValue.Text = "Released";
                this.StatusFrame.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["Color7"];
                this.SubmitButton.Text = "Open Selected Items";
                this.SubmitButton.BackgroundColor = Xamarin.Forms.Color.FromHex("#f5d142");

            }
            else
            {
                this.StatusValue.Text = "Open";
                this.StatusFrame.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["Color6"];
                this.SubmitButton.Text = AppResources.RELEASE_ITEM_BUTTON_TEXT;
                this.SubmitButton.BackgroundColor = Xamarin.Forms.Color.FromHex("#42F5A1");
            }
        }

        void OnClose_ButtonClicked(object sender, EventArgs e)
        {
            this.TranslateTo(0, 0, 200);
        }

        void OrdersList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = (OrderDetailModel)e.Item;
            // Tapping flips the item, and the count, list and flag move together; the bound
            // checkbox then raises CheckedChanged, which finds the list already matching.
            if (item.IsCheckboxSelected)
            {
                this.OrderModel.SelectedItemCount--;
                item.IsCheckboxSelected = false;
                this.PreparedOrdersList.Remove(item);
            }
            else
            {
                this.OrderModel.SelectedItemCount++;
                item.IsCheckboxSelected = true;
                this.PreparedOrdersList.Add(item);
            }
        }

        void CheckBox_CheckedChanged(object sender, XLabs.EventArgs<bool> e)
        {
            var item = (sender as XLabs.Forms.Controls.CheckBox).BindingContext as OrderDetailModel;
            // Recycled cells can raise CheckedChanged with a binding context from another order;
            // items outside OrderDetails are ignored so the count and list stay tied to this
            // order. A change the list already shows, as after a tap on the row, is not counted
            // again.
            if (this.OrderDetails.Contains(item) && this.PreparedOrdersList.Contains(item) != e.Value)
            {
                if (e.Value)
                {
                    this.OrderModel.SelectedItemCount++;
                    item.IsCheckboxSelected = true;
                    this.PreparedOrdersList.Add(item);
                }
                else
                {
                    this.OrderModel.SelectedItemCount--;
                    item.IsCheckboxSelected = false;
                    this.PreparedOrdersList.Remove(item);
                }
            }
        }

        void OnOrderStatusChanged(object sender, EventArgs e)
        {
            LoaderLayout.IsVisible = true;
            Loader.IsRunning = true;
            // The selection is copied first: clearing each flag makes its row's CheckedChanged
            // remove the item from PreparedOrdersList.
            var preparedItems = new ObservableCollection<OrderDetailModel>(PreparedOrdersList);
            foreach (var list in preparedItems)
            {
                list.IsCheckboxSelected = false;
            }
            // Checkboxes are cleared before the callback runs, so the handler receives the same
            // item objects already marked unselected.
            PreparedOrderListAction?.Invoke(this.OrderModel, preparedItems);
        }

        /// <summary>
        /// Called by the owner once the submitted change is handled; it hides the overlay and
        /// resets the selection before leaving the page.
        /// </summary>
        public async void OnPreviousPageButtonClicked()
        {
            LoaderLayout.IsVisible = false;
            Loader.IsRunning = false;
            this.PreparedOrdersList.Clear();
            // Unchecking raises OnAllCheckBox_CheckedChanged when it was checked, which clears
            // every item flag and sets the count to 0.
            CommonCheckbox.Checked = false;
            await this.Navigation.PopAsync();
        }

        void OnAllCheckBox_CheckedChanged(object sender, XLabs.EventArgs<bool> e)
        {
            // Setting each flag updates the bound row checkboxes, which in turn raise
            // CheckedChanged per row.
            foreach (var list in OrderDetails)
            {
                list.IsCheckboxSelected = e.Value;
            }
            // The list is rebuilt rather than merged, so checking all after some single picks
            // leaves each item once and the count equals OrderDetails.Count, e.g. 5 items gives 5.
            this.PreparedOrdersList.Clear();
            if (e.Value)
            {
                this.OrderModel.SelectedItemCount = OrderDetails.Count;
                foreach (var item in OrderDetails)
                {
                    this.PreparedOrdersList.Add(item);
                }
            }                
            else
            {
                this.OrderModel.SelectedItemCount = 0;
            }          
        }
    }
}
