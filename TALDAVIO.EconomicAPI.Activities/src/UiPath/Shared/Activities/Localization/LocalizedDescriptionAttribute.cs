using System.ComponentModel;
using UiPath.Shared.Localization;

namespace UiPath.Shared.Activities.Localization
{
    /// <summary>
    /// Description read from the resources under the given key.
    /// </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string description) : base(description)
        {
        }

        public override string Description => SharedResources.ResourceManager.GetString(DescriptionValue, SharedResources.Culture);
    }
}
