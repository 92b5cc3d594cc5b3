/*
 * Provides a Xamarin.Forms binding converter that returns the negation of a boolean source value,
 * and only in the source-to-target direction.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BelvoVia.Converters
{
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any target type other than bool is rejected; the value is unboxed directly, so a
            // null or non-boolean source also throws.
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A binding that writes back through this converter throws here.
            throw new NotSupportedException();
        }
    }
}
