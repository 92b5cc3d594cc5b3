/*
 * A Xamarin.Forms view that shows one order detail through XAML bindings against whatever model
 * SetData assigns.
 */
using BelvoVia.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelvoVia.Views
{
    public partial class OrderItemViewCell : ContentView
    {
        public OrderItemViewCell()
        {
            InitializeComponent();
        }

        public void SetData(OrderDetailModel orderDetailModel)
        {
            // Replacing the binding context re-evaluates every binding, so the same cell can be
            // reused for another item.
            this.BindingContext = orderDetailModel;
        }
    }
}
