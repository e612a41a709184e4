/*
 * Loads the instrument's connection settings (device family, connection type, port) from the
 * registry the first time any of the three getters is read, through CheckInitialized. If neither
 * device family nor connection type exists in the registry, fixed defaults are used. Otherwise a
 * RegistrySettingsReader reads three values under two validators, the connection type string is
 * mapped to ConnectionType, and Validate checks the family, connection and port rules. Any failure
 * surfaces as InvalidConfiguration, logged first, and leaves isInitialized false, so the next
 * getter read tries the registry again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using log4net;

using Obbera.Base;
using ElnoRex;

using VelleRex;
using VelleRex.Utils;
using Microsoft.Win32;

namespace VelleRex.Model
{
    public class Configuration : IConfiguration
    {
        /// <summary>
        /// Set to true once the defaults are applied or the registry read succeeds; while it is
        /// false, each getter re-runs the registry read in CheckInitialized.
        /// </summary>
        private Boolean isInitialized = false;

        /// <summary>
        /// These values stay in place until CheckInitialized fills the fields; port stays -1 when
        /// the registry has no port value, and Validate rejects that for any non-USB connection.
        /// </summary>
        private DeviceFamily deviceFamily = DeviceFamily.UNKNOWN;
        private ConnectionType connectionType = ConnectionType.Unknown;
        private Int32 port = -1;

        public Configuration()
        {
        }

        public DeviceFamily DeviceFamily
        {
            get
            {
                CheckInitialized();

                return deviceFamily;
            }
        }

        public ConnectionType ConnectionType
        {
            get
            {
                CheckInitialized();

                return connectionType;
            }
        }

        public Int32 Port
        {
            get
            {
                CheckInitialized();

                return port;
            }
        }

        /// <summary>
        /// Used when neither device family nor connection type is in the registry: an OBBERA330
        /// over USB with port 1. It does not set isInitialized itself.
        /// </summary>
        public void InitDefault() {
            deviceFamily = DeviceFamily.OBBERA330;
            connectionType = ConnectionType.USB;
            port = 1;
        }

        /// <summary>
        /// Requires OBBERA300 to go with RS232 and RS232 only with OBBERA300: OBBERA320 with the
        /// serial string fails the second check, and OBBERA300 with USB fails the first. It reads
        /// through the public getters, which avoids re-entering the registry read only because
        /// CheckInitialized sets isInitialized before calling it.
        /// </summary>
        protected void Validate()
        {
            if (DeviceFamily.OBBERA300 == DeviceFamily && ConnectionType.RS232 != ConnectionType)
            {
                var exception = new InvalidConfiguration(Localize.GetText(App.GetResourceManager(), "Configuration.Incompatible"));
                App.Logger.Error(exception.Message, exception);
                throw exception;
            }

            if (DeviceFamily.OBBERA300 != DeviceFamily && ConnectionType.RS232 == ConnectionType)
            {
                var exception = new InvalidConfiguration(Localize.GetText(App.GetResourceManager(), "Configuration.Incompatible"));
                App.Logger.Error(exception.Message, exception);
                throw exception;
            }

            // USB needs no port, so the range check applies to every other connection type: port
            // 70000 or the unset -1 is rejected, and 0 through 65535 is accepted.
            if (ConnectionType.USB != ConnectionType) {
                if (port < 0 || port > 65535 /* Port range */ ) {
                    var exception = new InvalidConfiguration(String.Format(CultureInfo.CurrentCulture, Localize.GetText(App.GetResourceManager(), "Configuration.InvalidPort"), port));
                    App.Logger.Error(exception.Message, exception);
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Returns at once when already initialized; otherwise it reads and validates the registry,
        /// and can throw InvalidConfiguration.
        /// </summary>
        public void CheckInitialized()
        {
            if (isInitialized)
            {
                return;
            }
           
            App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Config.GetDeviceFamily"));

            // Registry.GetValue gives null when the value or its key is missing, so these two
            // probes decide between the defaults and a full read.
            var deviceFamilyObject = Registry.GetValue(NonTranslatableResources.ConfigurationRegistryKey, NonTranslatableResources.ConfigurationDeviceFamily, null);
            var connectionTypeObject = Registry.GetValue(NonTranslatableResources.ConfigurationRegistryKey, NonTranslatableResources.ConfigurationConnectionType, null);

            // Defaults are chosen only when both are missing; if just one exists, the full read
            // below runs with both keys listed as mandatory.
            if (deviceFamilyObject == null && connectionTypeObject == null) {
                App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Config.GetDefault"));
                InitDefault();
                isInitialized = true;
                return;
            }

            // Maps each setting name to its key path, value name and expected registry kind:
            // device family and port as DWORD, connection type as a string.
            IDictionary<String, Tuple<String, String, RegistryValueKind>> keys = new Dictionary<String, Tuple<String, String, RegistryValueKind>>();
            keys[NonTranslatableResources.ConfigurationDeviceFamily] = new Tuple<String, String, RegistryValueKind>(
                NonTranslatableResources.ConfigurationRegistryKey,
                NonTranslatableResources.ConfigurationDeviceFamily,
                RegistryValueKind.DWord
                );
            keys[NonTranslatableResources.ConfigurationConnectionType] = new Tuple<String, String, RegistryValueKind>(
                NonTranslatableResources.ConfigurationRegistryKey,
                NonTranslatableResources.ConfigurationConnectionType,
                RegistryValueKind.String
                );
            keys[NonTranslatableResources.ConfigurationPort] = new Tuple<String, String, RegistryValueKind>(
                NonTranslatableResources.ConfigurationRegistryKey,
                NonTranslatableResources.ConfigurationPort,
                RegistryValueKind.DWord
                );

            var registryReader = new RegistrySettingsReader(keys);

            // Device family and connection type are mandatory and port is optional. Allowed values
            // are the three device families, stored as Int32 to match the DWORD, and the three
            // connection type strings.
            List<ISettingsValidator> validators = new List<ISettingsValidator>();

            IList<String> mandatoryKeys = new List<String>();
            mandatoryKeys.Add(NonTranslatableResources.ConfigurationDeviceFamily);
            mandatoryKeys.Add(NonTranslatableResources.ConfigurationConnectionType);
            validators.Add(new CheckMandatorySettings(mandatoryKeys));

            IDictionary<String, System.Collections.Generic.List<System.Object>> allowedValues =
                new System.Collections.Generic.Dictionary<String, System.Collections.Generic.List<System.Object>>();
            allowedValues[NonTranslatableResources.ConfigurationDeviceFamily] = new System.Collections.Generic.List<System.Object>();
            allowedValues[NonTranslatableResources.ConfigurationDeviceFamily].Add((Int32)DeviceFamily.OBBERA300);
            allowedValues[NonTranslatableResources.ConfigurationDeviceFamily].Add((Int32)DeviceFamily.OBBERA320);
            allowedValues[NonTranslatableResources.ConfigurationDeviceFamily].Add((Int32)DeviceFamily.OBBERA330);
            allowedValues[NonTranslatableResources.ConfigurationConnectionType] = new System.Collections.Generic.List<System.Object>();
            allowedValues[NonTranslatableResources.ConfigurationConnectionType].Add(NonTranslatableResources.ConnectionTypeSerial);
            allowedValues[NonTranslatableResources.ConfigurationConnectionType].Add(NonTranslatableResources.ConnectionTypeUSB);
            allowedValues[NonTranslatableResources.ConfigurationConnectionType].Add(NonTranslatableResources.ConnectionTypeBluetooth);
            validators.Add(new CheckAllowedValuesSettings(allowedValues));

            try {
                App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Config.ReadKeys"));
                var settings = registryReader.Read(validators);

                // The enum cast unboxes the stored value; a value of another type throws
                // InvalidCastException, which is caught below.
                if (settings.HasValue(NonTranslatableResources.ConfigurationDeviceFamily)) {
                    deviceFamily = (DeviceFamily)settings.GetValue(NonTranslatableResources.ConfigurationDeviceFamily);
                }

                if (settings.HasValue(NonTranslatableResources.ConfigurationConnectionType)) {
                    // A string other than the three known ones leaves connectionType at Unknown.
                    var connectionTypeString = (String)settings.GetValue(NonTranslatableResources.ConfigurationConnectionType);

                    if (NonTranslatableResources.ConnectionTypeSerial == connectionTypeString)
                    {
                        connectionType = ConnectionType.RS232;
                    }
                    else if (NonTranslatableResources.ConnectionTypeUSB == connectionTypeString)
                    {
                        connectionType = ConnectionType.USB;
                    }
                    else if (NonTranslatableResources.ConnectionTypeBluetooth == connectionTypeString)
                    {
                        connectionType = ConnectionType.Bluetooth;
                    }
                }

                if (settings.HasValue(NonTranslatableResources.ConfigurationPort))
                {
                    port = (Int32)settings.GetValue(NonTranslatableResources.ConfigurationPort);
                }

                // Set before Validate so that Validate's getter calls return the fields directly.
                isInitialized = true;

            } catch (SettingNotFoundException e) {
                // All three read failures are logged and turned into InvalidConfiguration carrying
                // only the message; isInitialized stays false.
                App.Logger.Error(e.Message, e);
                throw new InvalidConfiguration(e.Message);
            } catch (InvalidSettingsException e) {
                App.Logger.Error(e.Message, e);
                throw new InvalidConfiguration(e.Message);
            } catch (InvalidCastException e) {
                App.Logger.Error(e.Message, e);
                throw new InvalidConfiguration(e.Message);
            }

            try {
                Validate();
            } catch (InvalidConfiguration) {
                // Clearing the flag makes the next getter read and validate the registry again
                // instead of returning the rejected values.
                isInitialized = false;
                throw;
            }
        }

        /// <summary>
        /// The USB format leaves out the port, which Validate ignores for USB; the other format
        /// passes the port as its third argument.
        /// </summary>
        public override String ToString()
        {
            if (ConnectionType.USB == connectionType)
            {
                return String.Format(CultureInfo.CurrentCulture, Localize.GetText(App.GetResourceManager(), "Configuration.Contents.USB"), deviceFamily, connectionType);
            }
            else
            {
                return String.Format(CultureInfo.CurrentCulture, Localize.GetText(App.GetResourceManager(), "Configuration.Contents"), deviceFamily, connectionType, port);
            }
        }
    }
}
