using System.Collections.Generic;
using Android.App;
using Android.Graphics;

namespace BelvoVia.Droid
{
    /// <summary>
    /// The Typeface for a CustomLabel's LabelFontFamily, e.g. 'OpenSans-Regular', read once per name
    /// from the app's assets (fonts/OpenSans-Regular.ttf) and kept.
    /// </summary>
    public class CustomFontImplementation
    {
        private readonly Dictionary<string, Typeface> _fonts = new Dictionary<string, Typeface>();

        public static CustomFontImplementation Instance { get; } = new CustomFontImplementation();

        public Typeface GetFontByName(string name)
        {
            if (!_fonts.TryGetValue(name, out var typeface))
            {
                typeface = Typeface.CreateFromAsset(Application.Context.Assets, $"fonts/{name.Trim('\'')}.ttf");
                _fonts[name] = typeface;
            }
            return typeface;
        }
    }
}
