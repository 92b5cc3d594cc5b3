/*
 * Ties a side menu and a tabbed home view to a view model that reports connection status. At
 * startup it registers the home view for shared navigation, subscribes to status reports before
 * asking for the first check, and hooks menu selection. A status colour change plays a sound and
 * recolours the indicator, and with no configured server and no connection it switches to the
 * third tab.
 */
using System;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelvoVia
{
    public partial class MainPage : MasterDetailPage
    {
        public MainPage()
        {
			InitializeComponent();
            Utility.Navigation = Home;
            _mainViewModel.StatusConnection += UpdateIndicatorView;
            // Subscribing first means a report raised by this first check is not missed.
            _mainViewModel.GetConnectionCommand.Execute(null);

            MasterPage.ListView.ItemSelected += OnItemSelected;
        }

        private MainViewModel _mainViewModel = new MainViewModel();

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Entries 0 to 2 are home tabs; later entries push a new page built from the item's
            // type.
            if (e.SelectedItemIndex <= 2)
            {
                Home.SelectItem(e.SelectedItemIndex);
            }
            else
            {
                if (e.SelectedItem is MasterPageItem item)
                    await Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
            }

            // Clearing the selection lets the same entry fire again.
            MasterPage.ListView.SelectedItem = null;
            IsPresented = false;
        }

        void UpdateIndicatorView(bool connection, Plugin.SimpleAudioPlayer.ISimpleAudioPlayer warningSound, Color colorIndicatorView)
        {
            if (IndicatorView.Color != colorIndicatorView && !Utility.InConfiguring)
            {
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                {
                    warningSound.Play();
                    IndicatorView.Color = colorIndicatorView;
                    // Selecting tab 1 then tab 0 forces a tab change that still ends on tab 0.
                    Home.SelectItem(1);
                    Home.SelectItem(0);
                    MasterPage.ListView.SelectedItem = null;
                    IsPresented = false; 
                });
            }
            if (!Utility.ConfiguredServer && !connection)
            {
                // Off the UI thread the switch is posted like the changes above, so it runs on it
                // and after their tab refresh.
                if (Device.IsInvokeRequired)
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => Utility.Navigation.SelectItem(2));
                else
                    Utility.Navigation.SelectItem(2);
            }
        }
    }
}
