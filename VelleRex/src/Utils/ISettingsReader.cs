using System.Collections.Generic;
namespace VelleRex.Utils
{
    /// <summary>
    /// interface for settings reader
    /// </summary>
    public interface ISettingsReader
    {
        /// <summary>
        /// Reads the settings.
        /// </summary>
        /// <returns>teh settings object</returns>
        ISettings Read();
        /// <summary>
        /// Reads the settings.
        /// </summary>
        /// <param name="validators">specific validator</param>
        /// <returns>the settings objekt</returns>
        ISettings Read(ISettingsValidator validators);
        /// <summary>
        /// Reads the settings.
        /// </summary>
        /// <param name="validators">specific validators</param>
        /// <returns>the settings object</returns>
        ISettings Read(List<ISettingsValidator> validators);
    }
}
