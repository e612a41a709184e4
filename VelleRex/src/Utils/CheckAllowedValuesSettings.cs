using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Obbera.Base;

namespace VelleRex.Utils
{
    /// <summary>
    /// Implements settings validator which check the value of a settings.
    /// </summary>
    public class CheckAllowedValuesSettings : ISettingsValidator
    {
        private IDictionary<string, List<object>> allowedSettingValues;

        /// <summary>
        /// Constructor for CheckAllowedValuesSettings.
        /// </summary>
        /// <param name="allowedSettingValues">given allowed settings</param>
        public CheckAllowedValuesSettings(IDictionary<string, List<object>> allowedSettingValues)
        {
            this.allowedSettingValues = allowedSettingValues;
        }

        /// <summary>
        /// Check wether given settings has allowed values.
        /// </summary>
        /// <param name="settings">a target settings</param>
        public void Validate(ISettings settings)
        {
            object value;

           foreach(string settingName in this.allowedSettingValues.Keys)
           {
               value = settings.GetValue(settingName);

               if (!this.allowedSettingValues[settingName].Contains(value))
                   throw new InvalidSettingsException(string.Format(CultureInfo.CurrentCulture,
                                                        Localize.GetText(App.GetResourceManager(), 
                                                        "Instrument.InvalidSettingValue"), value, settingName));
           }
        }
    }
}
