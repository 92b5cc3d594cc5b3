/*
 * Routes to the platform effect registered as BELVOVIA.CustomLabel.
 */
using Xamarin.Forms;

namespace BELVOVIA
{
    class CustomLabelEffect : RoutingEffect
    {
        public CustomLabelEffect() : base("BELVOVIA.CustomLabel")
        {
        }
    }
}
