/*
 * Exposes Resources under the shared localization namespace through a subclass that adds nothing.
 */
using TALDAVIO.EconomicAPI.Properties;

namespace UiPath.Shared.Localization
{
    internal class SharedResources : Resources
    {
        public SharedResources() : base()
        {
        }
    }
}
