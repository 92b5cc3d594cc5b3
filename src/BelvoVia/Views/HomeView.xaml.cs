using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace BelvoVia.Views
{
    public partial class HomeView : UIComponents.CustomTabbedPage
    {
        /// <summary>
        /// Tabbed home screen. The tab order here is the one SelectItem's indices follow.
        /// </summary>
        public HomeView()
        {
            InitializeComponent();

            //Set Command para Obtener el tam del footer de la aplicacion para poder ajustar la altura de los listados
            Command = new Command(GetTabBarHeight);

            //Instanciar 1 solo view Model compartido
            ViewModel.OrdersViewModel viewModel = new ViewModel.OrdersViewModel();
            // Both order tabs get the same instance, so they work on one shared order state.
            OpenOrder.SetOrderViewModel(viewModel);
            ReleaseOrder.SetOrderViewModel(viewModel);
        }
        /// <summary>
        /// Obtiene el tam del footer de la aplicacion
        /// </summary>
        /// <param name="barHeight">Param de Command, Tam del footer</param>
        /// <returns>Ninguno</returns>
        private void GetTabBarHeight(object barHeight)
        {
            // The command parameter must be a boxed int; any other type throws
            // InvalidCastException here.
            Helper.Utility.TabBarHeight = (int)barHeight;
        }

        //Evento cuando cambia de tab
        private void HomeView_CurrentPageChanged(object sender, EventArgs e)
        {
            // Every tab page must be a ContentPage, or this cast throws.
            Title = ((ContentPage)this.CurrentPage).Title;
        }
        /// <summary>
        /// Navega a los tabs por medio de un indice
        /// </summary>
        /// <param name="itemIndex">Indice donde el 0 es el primer tab</param>
        public void SelectItem(int itemIndex)
        {
            // Indices outside 0 to 2 leave the current tab unchanged.
            if (itemIndex == 0) this.CurrentPage = OpenOrder;
            else if (itemIndex == 1) this.CurrentPage = ReleaseOrder;
            else if (itemIndex == 2) this.CurrentPage = Setting;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribed here and removed in OnDisappearing, so the handler is attached at most
            // once each time the page reappears.
            CurrentPageChanged += HomeView_CurrentPageChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            CurrentPageChanged -= HomeView_CurrentPageChanged;
        }
    }
}
