/*
 * Routes to the platform effect registered under the identifier "BelvoVia.CustomLabel".
 */
using Xamarin.Forms;

namespace BelvoVia.Effects
{
    class CustomLabelEffect : RoutingEffect
    {
        public CustomLabelEffect() : base("BelvoVia.CustomLabel") { }
    }
}
