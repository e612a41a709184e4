using System.Collections.Generic;

namespace VelleRex.Utils
{
    /// <summary>
    /// interface for writing settings
    /// </summary>
    public interface ISettingsWriter
    {
        /// <summary>
        /// Writes the specified settings.
        /// </summary>
        /// <param name="settings">settings object</param>
        void Write(ISettings settings);
        /// <summary>
        /// Writes the specified settings.
        /// </summary>
        /// <param name="settings">settings object</param>
        /// <param name="validator">specific validators</param>
        void Write(ISettings settings, ISettingsValidator validator);
        /// <summary>
        /// Writes the specified settings.
        /// </summary>
        /// <param name="settings">settings object</param>
        /// <param name="validators">specific validators</param>
        void Write(ISettings settings, List<ISettingsValidator> validators);
    }
}
