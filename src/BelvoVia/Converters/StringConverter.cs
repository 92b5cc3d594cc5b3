/*
 * Defines and implements a conversion that uppercases the first character of a string and
 * lowercases the rest, using the current culture.
 */
namespace BelvoVia.Converters
{
    public interface IStringConverter
    {
        string ConverterToCamelCase(string value);
    }

    public class StringConverter : IStringConverter
    {
        public string ConverterToCamelCase(string value)
        {
            // Null and empty input come back unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Example: "hELLO wORLD" becomes "Hello world"; a one-character string yields only
            // that letter uppercased, since Substring(1) is empty.
            string firstLetter = value.Substring(0, 1).ToUpper();
            string remainderText = value.Substring(1).ToLower();
            return $"{firstLetter}{remainderText}";
        }
    }
}
