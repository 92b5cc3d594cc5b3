/*
 * Builds the list row used to show one order-detail item: a grid whose first row holds a quantity
 * label, a content label and a check box, with an optional comment label in a second row. All
 * bindings use relative paths, so they resolve against whatever item the list assigns as the
 * cell's binding context. Font sizes and colours come from resource keys rather than fixed values.
 */
using BelvoVia.Model;
using BelvoVia.UIComponents;
using BelvoVia.ViewModel;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using BelvoVia.Resx;

namespace BelvoVia.Views
{
    public partial class OrderDetailView : ContentPage
    {
        /// <summary>
        /// Returns a new cell each call, so the list can use this as the factory for its item
        /// template.
        /// </summary>
        private ViewCell CreateOrderDetailCell()
        {
            var grid = new Grid
            {
                Padding = new Thickness(0, 10)
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Star widths split the width in proportion 20:70:10. For example, in a 300-unit-wide
            // row the columns get 60, 210 and 30 units.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });

            var quantityLabel = new CustomLabel();
            Grid.SetRow(quantityLabel, 0);
            Grid.SetColumn(quantityLabel, 0);
            // A dynamic resource keeps following the "FontSize1" entry if the resource dictionary
            // changes at runtime, unlike a value read once.
            quantityLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize1");
            quantityLabel.SetValue(CustomLabel.LabelFontFamilyProperty, AppResources.FONT_REGULAR);
            quantityLabel.SetBinding(Label.TextProperty, "Quantity");
            quantityLabel.SetDynamicResource(Label.TextColorProperty, "Color3");
            quantityLabel.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add(quantityLabel);

            var contentLabel = new CustomLabel();
            Grid.SetRow(contentLabel, 0);
            Grid.SetColumn(contentLabel, 1);
            contentLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize1");
            contentLabel.SetValue(CustomLabel.LabelFontFamilyProperty, AppResources.FONT_REGULAR);
            contentLabel.SetBinding(Label.TextProperty, "Content");
            contentLabel.SetDynamicResource(Label.TextColorProperty, "Color3");
            contentLabel.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add(contentLabel);

            var checkBox = new CheckBox();
            Grid.SetRow(checkBox, 0);
            Grid.SetColumn(checkBox, 2);
            // Binding the context to "." gives the check box the whole row item, so the handler
            // can reach that item through the sender.
            checkBox.SetBinding(BindableObject.BindingContextProperty, ".");
            // The handler is attached before IsChecked is bound. It can therefore also run when
            // the binding copies the item's IsChecked value in, not only on user taps.
            checkBox.CheckedChanged += ItemCheckBox_CheckedChanged;
            checkBox.HorizontalOptions = LayoutOptions.End;
            checkBox.SetBinding(CheckBox.IsCheckedProperty, "IsChecked");
            checkBox.ScaleX = 1;
            checkBox.ScaleY = 1;
            checkBox.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add(checkBox);

            var commentLabel = new CustomLabel();
            Grid.SetRow(commentLabel, 1);
            Grid.SetColumn(commentLabel, 0);
            // The comment spans only the quantity and content columns, leaving the check-box
            // column empty in the second row.
            Grid.SetColumnSpan(commentLabel, 2);
            commentLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize1");
            commentLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            commentLabel.SetBinding(VisualElement.IsVisibleProperty, "IsCommentVisible");
            commentLabel.SetValue(CustomLabel.LabelFontFamilyProperty, AppResources.FONT_REGULAR);
            commentLabel.SetBinding(Label.TextProperty, "Comment");
            commentLabel.SetDynamicResource(Label.TextColorProperty, "Color3");
            grid.Children.Add(commentLabel);

            // The grid becomes the cell's view and inherits the cell's binding context.
            return new ViewCell
            {
                View = grid
            };
        }
    }
}
