using System.Configuration;
using System.Drawing;

namespace Lorvolia.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Mono writes a Color setting that still holds its default (e.g. grade1 Turquoise) as an
        /// empty value, which reads back as Color.Empty; setting each one first makes Save write
        /// the colour itself.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                if (property.PropertyType == typeof(Color))
                {
                    this[property.Name] = this[property.Name];
                }
            }
            base.Save();
        }
    }
}
