// Replacement of XLabs.Forms' BindableRadioGroup (not served here): one radio button per item;
// checking one sets SelectedIndex and raises CheckedChanged with its index.
using System;
using System.Collections;
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    public class BindableRadioGroup : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(BindableRadioGroup), null,
                propertyChanged: (bindable, oldValue, newValue) => ((BindableRadioGroup)bindable).BuildRadios());

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(BindableRadioGroup), -1, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((BindableRadioGroup)bindable).CheckSelected());

        public event EventHandler<int> CheckedChanged;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        private void BuildRadios()
        {
            Children.Clear();
            if (ItemsSource == null) return;
            foreach (var item in ItemsSource)
            {
                // Builds Xamarin.Forms RadioButtons, where XLabs builds its own CustomRadioButton
                // controls.
                var radio = new RadioButton { Content = item?.ToString() };
                radio.CheckedChanged += OnRadioCheckedChanged;
                Children.Add(radio);
            }
            CheckSelected();
        }

        private void CheckSelected()
        {
            for (int i = 0; i < Children.Count; i++)
                ((RadioButton)Children[i]).IsChecked = i == SelectedIndex;
        }

        private void OnRadioCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var index = Children.IndexOf((View)sender);
            if (!e.Value || index == SelectedIndex) return;
            SelectedIndex = index;
            CheckedChanged?.Invoke(this, index);
        }
    }
}
