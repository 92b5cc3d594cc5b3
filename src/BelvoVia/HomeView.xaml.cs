/*
 * Hosts the order and settings tabs. One OrdersViewModel is shared by the open-order and
 * released-order tabs, the page title follows whichever tab is selected, and a tab bar height
 * passed to Command is stored in Utility.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
    public partial class HomeView : CustomTabbedPage
    {
        public HomeView()
        {
            InitializeComponent();

            this.CurrentPageChanged += HomeView_CurrentPageChanged;

            Command = new Command(GetTabBarHeight);


            OrdersViewModel orderdetailVM = new OrdersViewModel();

            // Both tabs receive the same instance, so they see the same order data.
            OpenOrder.SetOrderViewModel(orderdetailVM);
            ReleaseOrder.SetOrderViewModel(orderdetailVM);
        }

        private void GetTabBarHeight(object barHeight)
        {
            // The cast throws unless the argument is a boxed int.
            Utility.TabBarHeight = (int)barHeight;
        }

        private void HomeView_CurrentPageChanged(object sender, EventArgs e)
        {
            // Every tab must be a ContentPage, or this cast throws InvalidCastException.
            this.Title = ((ContentPage)((TabbedPage)sender).CurrentPage).Title;
        }

        public void SelectItem(int itemIndex)
        {
            // An index outside 0 to 2 leaves the selected tab unchanged.
            if (itemIndex == 0)
            {
                CurrentPage = OpenOrder;
            }
            else if (itemIndex == 1)
            {
                CurrentPage = ReleaseOrder;
            }
            else if (itemIndex == 2)
            {
                CurrentPage = Setting;
            }
        }
    }
}
