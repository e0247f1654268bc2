using System.Configuration;

namespace Lorvolia.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// SaveLocation's last-used folders, as kind=folder pairs separated by '|'.
        /// </summary>
        [UserScopedSetting(), DefaultSettingValue("")]
        public string saveLocations { get { return ((string)(this["saveLocations"])); } set { this["saveLocations"] = value; } }
    }
}
