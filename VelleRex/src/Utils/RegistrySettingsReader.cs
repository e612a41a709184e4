using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Win32;

using Obbera.Base;

namespace VelleRex.Utils
{
    /// <summary>
    /// Reads settings from registry
    /// </summary>
    public class RegistrySettingsReader : ISettingsReader
    {
        private IDictionary<string, Tuple<string, string, RegistryValueKind>> registryPaths;

        /// <summary>
        /// Constructor for RegistrySettingsReader
        /// </summary>
        /// <param name="registryPaths">a pair of settings name and registry path</param>
        public RegistrySettingsReader(IDictionary<string, Tuple<string, string, RegistryValueKind>> registryPaths)
        {
            this.registryPaths = registryPaths;
        }

        /// <summary>
        /// Implements read routine for settings; it is settings targeted reading (uses 
        /// proper path and key name to read setting).
        /// </summary>
        /// <returns>a container of settings read from registry</returns>
        public ISettings Read()
        {
            IDictionary<string, object> settings = new Dictionary<string, object>();

            object value;

            foreach(KeyValuePair<string, Tuple<string, string, RegistryValueKind>> entry in this.registryPaths)
            {
                value = Registry.GetValue(entry.Value.Item1, entry.Value.Item2, null);

                if (value != null)
                    settings[entry.Key] = value;      
            }

            return new Settings(settings);
        }

        /// <summary>
        /// Reads settings from registry and checks wether settings are valid.
        /// </summary>
        /// <param name="validator">a target validator</param>
        /// <returns>container of settings</returns>
        public ISettings Read(ISettingsValidator validator)
        {
            ISettings settings = this.Read();

            validator.Validate(settings);

            return settings;
        }

        /// <summary>
        /// Reads settings from registry and checks wether settings are valid.
        /// </summary>
        /// <param name="validators">a list of target validators</param>
        /// <returns>container of settings</returns>
        public ISettings Read(List<ISettingsValidator> validators)
        {
            ISettings settings = this.Read();

            foreach (ISettingsValidator validator in validators)
            {
                App.Logger.Info(string.Format(
                    CultureInfo.CurrentCulture,
                    Localize.GetText(App.GetResourceManager(), "Logger.Config.ApplyValidator"),
                    validator.GetType()));

                validator.Validate(settings);
            }

            return settings;
        }
    }
}
