/*
 * A sliding order summary panel: the caller hands it an observable collection of order details to
 * list, and its button slides the panel out or back while rotating the button.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryDrawer : ContentView
    {
        /// <summary>
        /// Starts false, so the first click opens.
        /// </summary>
        bool IsOpened;
        List<OrderDetailModel> SummaryItems;
        public SummaryDrawer()
        {
            InitializeComponent();
            BindingContext = this;
            DateLabel.Text = System.DateTime.Now.ToString("dd/MMM");
        }
        public void LoadSummaryData(System.Collections.ObjectModel.ObservableCollection<OrderDetailModel> ordersList)
        {
            // The collection itself is bound, so the caller's later additions or removals show in
            // the list.
            SummaryList.ItemsSource = ordersList;
        }
        private void OnSummaryButton_Clicked(object sender, System.EventArgs e)
        {
            if (IsOpened)
            {
                IsOpened = false;
                // The animations are not awaited, so the slide and the rotation run together, and
                // the flag has already flipped if a second click comes mid-animation.
                this.TranslateTo(0, 0, 150);
                OpenSwipeButton.RotateTo(180, 250);
            }
            else 
            {
                IsOpened = true;
                this.TranslateTo((300 - Utility.SummaryButtonOffset), 0, 150);
                OpenSwipeButton.RotateTo(0, 250);
            }
        }
    }
}
