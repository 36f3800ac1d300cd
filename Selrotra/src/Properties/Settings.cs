using System.Configuration;

namespace Selrotra.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// mono's settings provider writes a setting that still holds its default as an empty value,
        /// which reads back as "" (a string) or fails back to the default (other types); each value is
        /// set to itself first, so that all are written as they are.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsPropertyValue value in PropertyValues)
                value.PropertyValue = value.PropertyValue;
            base.Save();
        }
    }
}
