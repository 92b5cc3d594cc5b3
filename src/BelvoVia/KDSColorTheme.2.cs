/*
 * Constructing KDSColorTheme writes twelve fixed colours into the application's resource
 * dictionary under the keys Color1 to Color12. Views that look these keys up, and DynamicResource
 * references in particular, pick the colours up from there. Application.Current must be set before
 * the constructor runs. A second instance rewrites the same keys with the same values.
 */
using Xamarin.Forms;

namespace BELVOVIA
{
    public class KDSColorTheme
    {
        /// <summary>
        /// Each getter parses its hex string on every read. The colours stay private and reach the
        /// UI only through the resource keys set in the constructor.
        /// </summary>
        private Color Color1
        {
            get { return Color.FromHex("#aaaaaa"); }
        }
        private Color Color2
        {
            get { return Color.FromHex("#f8f8f8"); }
        }
        private Color Color3
        {
            // FromHex accepts the three-digit shorthand form as well as six digits.
            get { return Color.FromHex("#000"); }
        }
        private Color Color4
        {
            get { return Color.FromHex("#cff6db"); }
        }
        private Color Color5
        {
            get { return Color.FromHex("#d0e7f5"); }
        }
        private Color Color6
        {
            get { return Color.FromHex("#94c6e4"); }
        }
        private Color Color7
        {
            get { return Color.FromHex("#57df9c"); }
        }
        private Color Color8
        {
            get { return Color.FromHex("#fbe9e7"); }
        }
        private Color Color9
        {
            get { return Color.FromHex("#F8FBF7"); }
        }
        private Color Color10
        {
            get { return Color.FromHex("#2c98c8"); }
        }
        private Color Color11
        {
            get { return Color.FromHex("#f7f2e4"); }
        }
        private Color Color12
        {
            get { return Color.FromHex("#d62727"); }
        }

        /// <summary>
        /// The code does not check Application.Current for null, so creating a theme before the
        /// application exists fails here.
        /// </summary>
        public KDSColorTheme()
        {
            // The indexer adds the key or replaces an existing entry, so any colour already
            // defined under these names is overwritten.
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
            // Each key matches its property name one-to-one, from Color1 through Color12.
            Application.Current.Resources["Color12"] = Color12;
        }
    }
}
