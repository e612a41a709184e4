using System;
using System.Collections.Generic;

using Microsoft.Win32;

using Obbera.Base;

namespace VelleRex.Utils
{
    /// <summary>
    /// Writes settings to regsitry
    /// </summary>
    public class RegistrySettingsWriter : ISettingsWriter
    {
        private IDictionary<string, Tuple<string, string, RegistryValueKind>> registryPaths;


        /// <summary>
        /// Constructor for RegistrySettingsWriter
        /// </summary>
        /// <param name="registryPaths">a pair of settings name and registry path</param>
        public RegistrySettingsWriter(IDictionary<string, Tuple<string, string, RegistryValueKind>> registryPaths)
        {
            this.registryPaths = registryPaths;
        }

        /// <summary>
        /// Implements write routine for settings; it is settings targeted writing (uses 
        /// proper path and key name to write a setting).
        /// </summary>
        /// <param name="settings">a target container of settings</param>
        public void Write(ISettings settings)
        {
            foreach(KeyValuePair<string, Tuple<string, string, RegistryValueKind>> entry in this.registryPaths)
            {
                if (settings.HasValue(entry.Key))
                    Registry.SetValue(entry.Value.Item1, entry.Value.Item2, settings.GetValue(entry.Key), entry.Value.Item3);
            }
        }

        /// <summary>
        /// Writes settings to registry and checks wether settings are valid.
        /// </summary>
        /// <param name="settings">a target container of settings</param>
        /// <param name="validator">a settings validator</param>
        public void Write(ISettings settings, ISettingsValidator validator)
        {
            validator.Validate(settings);

            this.Write(settings);
        }

        /// <summary>
        /// Writes settings to registry and checks wether settings are valid.
        /// </summary>
        /// <param name="settings">a target container of settings</param>
        /// <param name="validators">a list of settings validators</param>
        public void Write(ISettings settings, List<ISettingsValidator> validators)
        {
            foreach (ISettingsValidator validator in validators)
                validator.Validate(settings);

            this.Write(settings);
        }
    }
}
