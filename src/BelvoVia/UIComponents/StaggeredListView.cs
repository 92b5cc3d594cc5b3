/*
 * LoadList rebuilds the whole view on every call. An empty list swaps in a fresh NoDataView; any
 * other list gets one equal-width column per ColumnSpan inside a grid wrapped in a ScrollView.
 */
using System.Collections.Generic;
using BelvoVia.Model;
using BelvoVia.Views;
using Xamarin.Forms;

namespace BelvoVia.UIComponents
{
    /// <summary>
    /// A scrolling board of order cards in ColumnSpan columns, filled across the columns in the
    /// order given; with no orders it shows NoDataView.
    /// </summary>
    public class StaggeredListView : ContentView
    {
        public int ColumnSpan { get; set; } = 1;

        public StaggeredListView()
        {
            Content = new NoDataView();
        }

        public void LoadList(List<OrderModel> orders)
        {
            // Count is read directly, so the list must not be null.
            if (orders.Count == 0)
            {
                Content = new NoDataView();
                return;
            }
            var columnsGrid = new Grid { ColumnSpacing = 5 };
            var columns = new List<StackLayout>();
            for (int i = 0; i < ColumnSpan; i++)
            {
                columnsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                var column = new StackLayout { Spacing = 5 };
                columnsGrid.Children.Add(column, i, 0);
                columns.Add(column);
            }
            for (int i = 0; i < orders.Count; i++)
            {
                var card = new OrdersListViewCell();
                card.SetData(orders[i]);
                // Round-robin by index: with ColumnSpan 3, orders 0, 3 and 6 go to column 0,
                // orders 1 and 4 to column 1, and orders 2 and 5 to column 2. ColumnSpan must be
                // at least 1 here.
                columns[i % ColumnSpan].Children.Add(card);
            }
            Content = new ScrollView { Content = columnsGrid };
        }
    }
}
