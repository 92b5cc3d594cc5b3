namespace BelvoVia.Views
{
    using System;
    using System.Collections.ObjectModel;
    using BelvoVia.Helper;
    using BelvoVia.Model;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryDrawer : ContentView
    {
        private bool _isOpened;
        public SummaryDrawer()
        {
            this.InitializeComponent();
            this.BindingContext = this;
            this.DateLabel.Text = DateTime.Now.ToString("dd/MMM");
        }

        public void LoadSummaryData(ObservableCollection<OrderDetailModel> ordersList)
        {
            this.SummaryList.ItemsSource = ordersList;
        }

        void OnSummaryButton_Clicked(object sender, EventArgs e)
        {
            if (this._isOpened)
            {
                this._isOpened = false;
                this.TranslateTo(0, 0, 150);
                // The rotation must follow the state: 180 when closed matches the XAML default, 0
                // when open.
                this.OpenSwipeButton.RotateTo(180);
            }
            else
            {
                this._isOpened = true;
                // Opening shifts right by the drawer width minus the button offset, and closing returns to the
                // origin in 150 ms, so the panel's resting position defines the closed state.
                this.TranslateTo(Utility.SummaryDrawerLayoutWidth - Utility.SummaryButtonOffset, 0, 150);
                this.OpenSwipeButton.RotateTo(0);
            }

            // Refreshed on every toggle so a display left running past midnight shows the current
            // day.
            this.DateLabel.Text = DateTime.Now.ToString("dd/MMM");
        }
    }
}
