/*
 * Defines a fixed palette of colors as private read-only properties and publishes them into the
 * application-wide resource dictionary under string keys, so XAML and code elsewhere can look them
 * up by name. Each property builds its color from a hex string or a named Xamarin.Forms color.
 * SetKdsColorThemeToResources then copies every one into Application.Current.Resources. Nothing is
 * published until that method runs, and it reads Application.Current, so it has to be called after
 * the Application instance exists.
 */
using Xamarin.Forms;

namespace BelvoVia
{
   public class KdsColorTheme
    {
        /// <summary>
        /// Every getter parses its hex string again on each read and keeps no state, but each value
        /// is read only once, inside SetKdsColorThemeToResources. Several keys share a value:
        /// Color1 and Color2, Color5 and Color23, Color9 and Color20, and Color25 and Color26.
        /// Changing one key's color does not change its twin.
        /// </summary>
        private Color Color1
        {
            get
            {
                return Color.FromHex("#4167b2");
            }
        }
        private Color Color2
        {
            get
            {
                return Color.FromHex("#4167b2");
            }
        }
        private Color Color3
        {
            get
            {
                // Three-digit hex is shorthand that expands each digit, so "#000" gives opaque
                // black, the same value Color27 returns.
                return Color.FromHex("#000");
            }
        }
        private Color Color4
        {
            get
            {
                return Color.FromHex("#cff6db");
            }
        }
        private Color Color5
        {
            get
            {
                return Color.FromHex("#DAEFFF");
            }
        }
        private Color Color6
        {
            get
            {
                return Color.FromHex("#94c6e4");
            }
        }
        private Color Color7
        {
            get
            {
                return Color.FromHex("#57df9c");
            }
        }
        private Color Color8
        {
            get
            {
                return Color.FromHex("#ffffff");
            }
        }
        private Color Color9
        {
            get
            {
                return Color.FromHex("#e9e9e9");
            }
        }
        private Color Color10
        {
            get
            {
                return Color.FromHex("#2c98c8");
            }
        }
        private Color Color11
        {
            get
            {
                return Color.FromHex("#f7f2e4");
            }
        }
        private Color Color12
        {
            get
            {
                return Color.FromHex("#d62727");
            }
        }
        private Color Color13
        {
            get
            {
                return Color.FromHex("#262626");
            }
        }
        private Color Color14
        {
            get
            {
                return Color.FromHex("#919191");
            }
        }
        private Color Color15
        {
            get
            {
                return Color.FromHex("#42f5a1");
            }
        }
        private Color Color16
        {
            get
            {
                // Eight hex digits are read as alpha first, then red, green and blue. 0x99 is 153
                // of 255, about 60% opacity, so this is the only semi-transparent entry in the
                // palette.
                return Color.FromHex("#99eeeeee");
            }
        }
        private Color Color17
        {
            get
            {
                return Color.FromHex("#f5d142");
            }
        }
        private Color Color18
        {
            get
            {
                return Color.FromHex("#35b05c");
            }
        }
        private Color Color19
        {
            get
            {
                return Color.FromHex("#d92323");
            }
        }
        private Color Color20
        {
            get
            {
                return Color.FromHex("#e9e9e9");
            }
        }
        private Color Color21
        {
            get
            {
                return Color.FromHex("#eeeeee");
            }
        }
        private Color Color22
        {
            get
            {
                // A named color is used here instead of a hex string. The result is the same kind
                // of opaque Color value as the hex-based entries.
                return Color.Red;
            }
        }
        private Color Color23
        {
            get
            {
                return Color.FromHex("#DAEFFF");
            }
        }
        private Color Color24
        {
            get
            {
                return Color.White;
            }
        }
        private Color Color25
        {
            get
            {
                return Color.FromHex("#5bb85d");
            }
        }
        private Color Color26
        {
            get
            {
                return Color.FromHex("#5bb85d");
            }
        }
        private Color Color27
        {
            get
            {
                return Color.FromHex("#000");
            }
        }
        /// <summary>
        /// The three order-state colors and the two entries after them use descriptive keys rather
        /// than numbered ones. The key strings in SetKdsColorThemeToResources must match whatever
        /// names the views look up.
        /// </summary>
        private Color OpenOrderColor
        {
            get
            {
                return Color.FromHex("#64A346");
            }
        }
        private Color InProductionOrderColor
        {
            get
            {
                return Color.FromHex("#E9E46D");
            }
        }
        private Color ToLateOrderColor
        {
            get
            {
                return Color.FromHex("#DE674D");
            }
        }

        private Color Gray1
        {
            get
            {
                return Color.FromHex("#F2F2F2");
            }
        }
        private Color BlueDefault
        {
            get
            {
                return Color.FromHex("#4267B2");
            }
        }
        /// <summary>
        /// Uses the dictionary indexer, so a key that is already present (for example one defined
        /// in XAML) is replaced and a missing one is added. Calling the method twice just rewrites
        /// the same values. Views that use DynamicResource pick up the new colors. StaticResource
        /// lookups resolved before this call keep their old value, so it should run before such
        /// pages are built.
        /// </summary>
        public void SetKdsColorThemeToResources()
        {
            Application.Current.Resources["Color1"] = Color1;
            Application.Current.Resources["Color2"] = Color2;
            Application.Current.Resources["Color3"] = Color3;
            Application.Current.Resources["Color4"] = Color4;
            Application.Current.Resources["Color5"] = Color5;
            Application.Current.Resources["Color6"] = Color6;
            Application.Current.Resources["Color7"] = Color7;
            Application.Current.Resources["Color8"] = Color8;
            Application.Current.Resources["Color9"] = Color9;
            Application.Current.Resources["Color10"] = Color10;
            Application.Current.Resources["Color11"] = Color11;
            Application.Current.Resources["Color12"] = Color12;
            Application.Current.Resources["Color13"] = Color13;
            Application.Current.Resources["Color14"] = Color14;
            Application.Current.Resources["Color15"] = Color15;
            Application.Current.Resources["Color16"] = Color16;
            Application.Current.Resources["Color17"] = Color17;
            Application.Current.Resources["Color18"] = Color18;
            Application.Current.Resources["Color19"] = Color19;
            Application.Current.Resources["Color20"] = Color20;
            Application.Current.Resources["Color21"] = Color21;
            Application.Current.Resources["Color22"] = Color22;
            Application.Current.Resources["Color23"] = Color23;
            Application.Current.Resources["Color24"] = Color24;
            Application.Current.Resources["Color25"] = Color25;
            Application.Current.Resources["Color26"] = Color26;
            Application.Current.Resources["Color27"] = Color27;
            Application.Current.Resources["OpenOrderColor"] = OpenOrderColor;
            Application.Current.Resources["InProductionOrderColor"] = InProductionOrderColor;
            Application.Current.Resources["ToLateOrderColor"] = ToLateOrderColor;
            Application.Current.Resources["Gray1"] = Gray1;
            // Key strings are plain literals matched to the property names by hand. A renamed
            // property keeps publishing under its old key unless the string here is changed too.
            Application.Current.Resources["BlueDefault"] = BlueDefault;
        }
    }
}
