/*
 * Empty subclass that exposes the activities project's Resources under this namespace.
 */
namespace UiPath.Shared.Localization
{
    class SharedResources : TALDAVIO.EconomicAPI.Activities.Properties.Resources
    {
    }
}
