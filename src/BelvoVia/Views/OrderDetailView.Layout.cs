/*
 * Builds the order detail page in code: a header frame holding a nine-row grid of labels and bound
 * values, an items frame with a bound list, a selected-item count and a release button, and a
 * hidden loading overlay spanning both rows, all inside a scroll view.
 */
namespace BelvoVia.Views
{
    using Resx;
    using UIComponents;
    using ViewModel;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class OrderDetailView : ContentPage
    {
        private Frame DynamicFrame;
        private CustomLabel OrderId;
        private CustomLabel IdValue;
        private CustomLabel Status;
        private Frame StatusFrame;
        private CustomLabel StatusValue;
        private CustomLabel OrderTime;
        private CustomLabel OrderTimeValue;
        private CustomLabel TimeElapsed;
        private CustomLabel TimeElapsedValue;
        private CustomLabel LabelPrinterName;
        private CustomLabel PrinterName;
        private CustomLabel LabelOrderCheck;
        private CustomLabel OrderCheck;
        private CustomLabel LabelCustomerName;
        private CustomLabel CustomerName;
        private CustomLabel LabelPlataformCode;
        private CustomLabel PlataformCode;
        private CustomLabel LabelTypeOfDelivery;
        private CustomLabel TypeOfDelivery;
        private CheckBox CommonCheckbox;
        private ListView OrdersList;
        private CustomLabel ItemCountLabel;
        private Button OpenItemsButton;
        private AbsoluteLayout LoaderLayout;
        private ActivityIndicator Loader;


        /// <summary>
        /// The button's text follows IsReleased, and it is disabled and grayed while
        /// SelectedItemCount is 0. The overlay is added last so that it draws over both rows.
        /// </summary>
        private void InitializeComponent()
        {
            CustomLabel CreateLabel(int row, int column, string fontFamily)
            {
                var label = new CustomLabel();
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                label.SetValue(CustomLabel.LabelFontFamilyProperty, fontFamily);
                label.SetDynamicResource(Label.TextColorProperty, "Color3");
                return label;
            }

            Title = AppResources.ORDER_DETAIL_VIEW;
            SetDynamicResource(BackgroundColorProperty, "Color4");

            var mainGrid = new Grid();
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Order header
            DynamicFrame = new Frame
            {
                Margin = new Thickness(10),
                Padding = new Thickness(6),
                CornerRadius = 10f,
                HasShadow = true
            };
            Grid.SetRow(DynamicFrame, 0);
            DynamicFrame.SetDynamicResource(BackgroundColorProperty, "Color8");
            DynamicFrame.SetDynamicResource(Frame.BorderColorProperty, "Color9");

            var infoGrid = new Grid { ColumnSpacing = 50d };
            for (int row = 0; row < 9; row++)
            {
                infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            OrderId = CreateLabel(0, 0, AppResources.FONT_MEDIUM);
            OrderId.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}", source: AppResources.ORDER_ID));
            infoGrid.Children.Add(OrderId);

            IdValue = CreateLabel(0, 1, AppResources.FONT_REGULAR);
            IdValue.SetBinding(Label.TextProperty, "OrderCode");
            infoGrid.Children.Add(IdValue);

            Status = CreateLabel(1, 0, AppResources.FONT_MEDIUM);
            Status.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}", source: AppResources.STATUS));
            Status.VerticalOptions = LayoutOptions.Center;
            infoGrid.Children.Add(Status);

            StatusFrame = new Frame
            {
                Padding = new Thickness(5),
                CornerRadius = 5f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(StatusFrame, 1);
            Grid.SetColumn(StatusFrame, 1);
            StatusValue = new CustomLabel { Text = AppResources.RELEASED };
            StatusValue.SetValue(CustomLabel.LabelFontFamilyProperty, AppResources.FONT_MEDIUM);
            StatusValue.SetDynamicResource(Label.TextColorProperty, "Color3");
            StatusFrame.Content = StatusValue;
            infoGrid.Children.Add(StatusFrame);

            OrderTime = CreateLabel(2, 0, AppResources.FONT_MEDIUM);
            OrderTime.Text = AppResources.ORDER_TIME;
            infoGrid.Children.Add(OrderTime);

            OrderTimeValue = CreateLabel(2, 1, AppResources.FONT_REGULAR);
            OrderTimeValue.Text = "00:00:00";
            infoGrid.Children.Add(OrderTimeValue);

            TimeElapsed = CreateLabel(3, 0, AppResources.FONT_MEDIUM);
            TimeElapsed.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}", source: AppResources.TIME_ELAPSED));
            infoGrid.Children.Add(TimeElapsed);

            TimeElapsedValue = CreateLabel(3, 1, AppResources.FONT_REGULAR);
            TimeElapsedValue.Text = "00:00:00";
            infoGrid.Children.Add(TimeElapsedValue);

            LabelPrinterName = CreateLabel(4, 0, AppResources.FONT_MEDIUM);
            LabelPrinterName.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}:", source: AppResources.PRINTERNAME));
            infoGrid.Children.Add(LabelPrinterName);

            PrinterName = CreateLabel(4, 1, AppResources.FONT_MEDIUM);
            infoGrid.Children.Add(PrinterName);

            LabelOrderCheck = CreateLabel(5, 0, AppResources.FONT_MEDIUM);
            LabelOrderCheck.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}:", source: AppResources.ORDERCHECK_TABLE));
            infoGrid.Children.Add(LabelOrderCheck);

            OrderCheck = CreateLabel(5, 1, AppResources.FONT_MEDIUM);
            OrderCheck.SetBinding(Label.TextProperty, "OrderCode");
            infoGrid.Children.Add(OrderCheck);

            LabelCustomerName = CreateLabel(6, 0, AppResources.FONT_MEDIUM);
            LabelCustomerName.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}:", source: AppResources.NAME));
            infoGrid.Children.Add(LabelCustomerName);

            CustomerName = CreateLabel(6, 1, AppResources.FONT_MEDIUM);
            CustomerName.SetBinding(Label.TextProperty, "CustomerName");
            // Without a customer name the point of sale description is shown instead
            var emptyNameTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("CustomerName") { TargetNullValue = "" },
                Value = ""
            };
            emptyNameTrigger.Setters.Add(new Setter
            {
                Property = Label.TextProperty,
                Value = new Binding("PosDescription", stringFormat: "{0}")
            });
            CustomerName.Triggers.Add(emptyNameTrigger);
            infoGrid.Children.Add(CustomerName);

            LabelPlataformCode = CreateLabel(7, 0, AppResources.FONT_MEDIUM);
            LabelPlataformCode.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}:", source: AppResources.PLATAFORM));
            infoGrid.Children.Add(LabelPlataformCode);

            PlataformCode = CreateLabel(7, 1, AppResources.FONT_MEDIUM);
            PlataformCode.SetBinding(Label.TextProperty, "PlataformCode");
            infoGrid.Children.Add(PlataformCode);

            LabelTypeOfDelivery = CreateLabel(8, 0, AppResources.FONT_MEDIUM);
            LabelTypeOfDelivery.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "{0}:", source: AppResources.TYPE_OF_DELIVERY));
            infoGrid.Children.Add(LabelTypeOfDelivery);

            TypeOfDelivery = CreateLabel(8, 1, AppResources.FONT_MEDIUM);
            TypeOfDelivery.SetBinding(Label.TextProperty, "TypeOfDelivery");
            infoGrid.Children.Add(TypeOfDelivery);

            DynamicFrame.Content = infoGrid;
            mainGrid.Children.Add(DynamicFrame);

            // Order items
            var detailFrame = new Frame
            {
                Margin = new Thickness(10, 0, 10, 15),
                Padding = new Thickness(1),
                CornerRadius = 10f,
                HasShadow = true
            };
            Grid.SetRow(detailFrame, 1);
            detailFrame.SetDynamicResource(BackgroundColorProperty, "Color8");
            detailFrame.SetDynamicResource(Frame.BorderColorProperty, "Color9");

            var detailGrid = new Grid { Padding = new Thickness(10) };
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });

            var quantityHeader = CreateLabel(0, 0, AppResources.FONT_MEDIUM);
            quantityHeader.FontAttributes = FontAttributes.Bold;
            quantityHeader.SetDynamicResource(Label.FontSizeProperty, "FontSize1");
            quantityHeader.Text = AppResources.QUANTITY;
            quantityHeader.VerticalOptions = LayoutOptions.Center;
            detailGrid.Children.Add(quantityHeader);

            var contentHeader = CreateLabel(0, 1, AppResources.FONT_MEDIUM);
            contentHeader.FontAttributes = FontAttributes.Bold;
            contentHeader.SetDynamicResource(Label.FontSizeProperty, "FontSize1");
            contentHeader.Text = AppResources.CONTENT;
            contentHeader.VerticalOptions = LayoutOptions.Center;
            detailGrid.Children.Add(contentHeader);

            CommonCheckbox = new CheckBox
            {
                HorizontalOptions = LayoutOptions.End,
                ScaleX = 1d,
                ScaleY = 1d,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(CommonCheckbox, 0);
            Grid.SetColumn(CommonCheckbox, 2);
            CommonCheckbox.CheckedChanged += CommonCheckbox_CheckedChanged;
            detailGrid.Children.Add(CommonCheckbox);

            var separator = new BoxView { BackgroundColor = Color.LightGray };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 3);
            detailGrid.Children.Add(separator);

            OrdersList = new ListView
            {
                HasUnevenRows = true,
                HeightRequest = 200d,
                SelectionMode = ListViewSelectionMode.None,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always
            };
            Grid.SetRow(OrdersList, 2);
            Grid.SetColumn(OrdersList, 0);
            Grid.SetColumnSpan(OrdersList, 3);
            OrdersList.SetBinding(ListView.ItemsSourceProperty, "_orderModel.OrderDetailList");
            OrdersList.ItemTemplate = new DataTemplate(CreateOrderDetailCell);
            detailGrid.Children.Add(OrdersList);

            var selectionLayout = new StackLayout
            {
                Margin = new Thickness(0, 3, 3, 0),
                Padding = new Thickness(0),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(selectionLayout, 3);
            Grid.SetColumn(selectionLayout, 0);
            Grid.SetColumnSpan(selectionLayout, 3);
            CompressedLayout.SetIsHeadless(selectionLayout, true);

            var itemsSelectedLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Text = AppResources.ITEMS_SELECTED,
                VerticalOptions = LayoutOptions.Center
            };
            itemsSelectedLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize1");
            itemsSelectedLabel.SetValue(CustomLabel.LabelFontFamilyProperty, AppResources.FONT_MEDIUM);
            itemsSelectedLabel.SetDynamicResource(Label.TextColorProperty, "Color3");
            selectionLayout.Children.Add(itemsSelectedLabel);

            ItemCountLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            ItemCountLabel.SetDynamicResource(Label.FontSizeProperty, "FontSize1");
            ItemCountLabel.SetValue(CustomLabel.LabelFontFamilyProperty, AppResources.FONT_MEDIUM);
            ItemCountLabel.SetBinding(Label.TextProperty, "SelectedItemCount");
            ItemCountLabel.SetDynamicResource(Label.TextColorProperty, "Color3");
            selectionLayout.Children.Add(ItemCountLabel);

            detailGrid.Children.Add(selectionLayout);

            var buttonGrid = new Grid
            {
                Padding = new Thickness(0),
                BackgroundColor = Color.Transparent,
                ColumnSpacing = 50d,
                MinimumHeightRequest = 40d
            };
            Grid.SetRow(buttonGrid, 4);
            Grid.SetColumn(buttonGrid, 0);
            Grid.SetColumnSpan(buttonGrid, 3);
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            OpenItemsButton = new Button
            {
                Padding = new Thickness(1),
                CornerRadius = 10,
                HeightRequest = 40d,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(OpenItemsButton, 1);
            OpenItemsButton.SetDynamicResource(BackgroundColorProperty, "Color7");
            OpenItemsButton.Clicked += ReleaseItemsButton_OnClicked;
            OpenItemsButton.SetDynamicResource(Button.FontSizeProperty, "FontSize1");
            OpenItemsButton.SetDynamicResource(Button.TextColorProperty, "Color3");

            var releasedTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsReleased"),
                Value = "True"
            };
            releasedTrigger.Setters.Add(new Setter { Property = Button.TextProperty, Value = AppResources.REOPEN_SELECTED_ORDERS });
            OpenItemsButton.Triggers.Add(releasedTrigger);

            var notReleasedTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsReleased"),
                Value = "False"
            };
            notReleasedTrigger.Setters.Add(new Setter { Property = Button.TextProperty, Value = AppResources.OPEN_ITEM_BUTTON_TEXT });
            OpenItemsButton.Triggers.Add(notReleasedTrigger);

            var noSelectionTrigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding("SelectedItemCount"),
                Value = "0"
            };
            noSelectionTrigger.Setters.Add(new Setter { Property = IsEnabledProperty, Value = false });
            noSelectionTrigger.Setters.Add(new Setter { Property = BackgroundColorProperty, Value = Color.Gray });
            OpenItemsButton.Triggers.Add(noSelectionTrigger);

            buttonGrid.Children.Add(OpenItemsButton);
            detailGrid.Children.Add(buttonGrid);

            detailFrame.Content = detailGrid;
            mainGrid.Children.Add(detailFrame);

            // Loading overlay
            LoaderLayout = new AbsoluteLayout { IsVisible = false };
            Grid.SetRow(LoaderLayout, 0);
            Grid.SetRowSpan(LoaderLayout, 2);
            LoaderLayout.SetDynamicResource(BackgroundColorProperty, "Color16");

            Loader = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                IsRunning = false,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.Gray
            };
            AbsoluteLayout.SetLayoutBounds(Loader, new Rectangle(0.5, 0.5, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(Loader, AbsoluteLayoutFlags.All);
            LoaderLayout.Children.Add(Loader);
            mainGrid.Children.Add(LoaderLayout);

            Content = new ScrollView { Content = mainGrid };
        }
    }
}
