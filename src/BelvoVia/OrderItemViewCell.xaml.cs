/*
 * Displays one order detail through a XAML view whose bindings read from the model that SetData
 * receives.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderItemViewCell : ContentView
    {
        public OrderItemViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call replaces the binding context, so the XAML bindings reread from the new model.
        /// </summary>
        public void SetData(OrderDetailModel orderDetailModel)
        {
            BindingContext = orderDetailModel;
        }
    }
}
