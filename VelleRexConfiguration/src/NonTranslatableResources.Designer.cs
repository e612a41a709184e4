namespace VelleRexConfiguration {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up the values that are not translated.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NonTranslatableResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal NonTranslatableResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("VelleRexConfiguration.NonTranslatableResources", typeof(NonTranslatableResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up the symbol of VelleRex's information command.
        /// </summary>
        internal static string Command_Information_Symbol {
            get {
                return ResourceManager.GetString("Command_Information_Symbol", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the symbol of VelleRex's online values command.
        /// </summary>
        internal static string Command_Online_Symbol {
            get {
                return ResourceManager.GetString("Command_Online_Symbol", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the symbol of VelleRex's receive command.
        /// </summary>
        internal static string Command_Receive_Symbol {
            get {
                return ResourceManager.GetString("Command_Receive_Symbol", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the symbol of VelleRex's send command.
        /// </summary>
        internal static string Command_Send_Symbol {
            get {
                return ResourceManager.GetString("Command_Send_Symbol", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the registry key of VelleRex's installation.
        /// </summary>
        internal static string InstallationRegistryKey {
            get {
                return ResourceManager.GetString("InstallationRegistryKey", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the registry value holding the path of VelleRex.exe.
        /// </summary>
        internal static string Registry_Filename {
            get {
                return ResourceManager.GetString("Registry_Filename", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the file dialog filter of the test files.
        /// </summary>
        internal static string Test_ExtensionFilter {
            get {
                return ResourceManager.GetString("Test_ExtensionFilter", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the extension of the test files.
        /// </summary>
        internal static string Test_FileExtension {
            get {
                return ResourceManager.GetString("Test_FileExtension", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the marker of the download link on the update page.
        /// </summary>
        internal static string Update_Link {
            get {
                return ResourceManager.GetString("Update_Link", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the address of the update page.
        /// </summary>
        internal static string Update_Site {
            get {
                return ResourceManager.GetString("Update_Site", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the marker of the version on the update page.
        /// </summary>
        internal static string Update_Version {
            get {
                return ResourceManager.GetString("Update_Version", global::System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
