using System.Collections.Generic;
using System.Globalization;

using Obbera.Base;

namespace VelleRex.Utils
{
    /// <summary>
    /// Implements a container of settings
    /// </summary>
    public class Settings : ISettings
    {
        private IDictionary<string, object> settings;

        /// <summary>
        /// Constructor for Settings
        /// </summary>
        /// <param name="settings">the key value pair of settings</param>
        public Settings(IDictionary<string, object> settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Checks wether settings has target value
        /// </summary>
        /// <param name="valueId">a target stetting name</param>
        /// <returns>true, if found; false otherwise</returns>
        public bool HasValue(string valueId)
        {
            return this.settings.ContainsKey(valueId);
        }

        /// <summary>
        /// Returns setting value for target settings;
        /// </summary>
        /// <param name="valueId">a target setting name</param>
        /// <returns>setting value</returns>
        public object GetValue(string valueId)
        {
            if (!HasValue(valueId))
                throw new SettingNotFoundException(string.Format(CultureInfo.CurrentCulture,
                    Localize.GetText(App.GetResourceManager(), "Instrument.SettingNotFound"), valueId));

            return this.settings[valueId];
        }

        /// <summary>
        /// Sets value for target setting
        /// </summary>
        /// <param name="valueId">setting name</param>
        /// <param name="value">setting value</param>
        public void SetValue(string valueId, object value)
        {
            if (!HasValue(valueId))
                throw new SettingNotFoundException(string.Format(CultureInfo.CurrentCulture, 
                    Localize.GetText(App.GetResourceManager(), "Instrument.SettingNotFound"), valueId));

            this.settings[valueId] = value;
        }

        /// <summary>
        /// Gets how may settings values exist in container.
        /// </summary>
        public int Count
        {
            get 
            { 
                return this.settings.Count; 
            }
        }
    }
}
