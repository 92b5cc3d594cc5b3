/*
 * Hosts the side menu. Picking one of the first three entries calls Home.SelectItem with its
 * index, and any later entry creates an instance of its TargetType page and pushes it; after
 * either, the selection is cleared and the menu is closed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            InitializeComponent();
            masterPage.listView.ItemSelected += OnItemSelected;
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MasterPageItem;
            if (e.SelectedItemIndex <= 2)
            {
                Home.SelectItem(e.SelectedItemIndex);
            }
            else
            {
                await Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
            }

            masterPage.listView.SelectedItem = null;
            IsPresented = false;
        }
    }
}
