namespace VelleRex.Utils
{
    /// <summary>
    /// interface for settings validator
    /// </summary>
    public interface ISettingsValidator
    {
        /// <summary>
        /// Validates the specified settings.
        /// </summary>
        /// <param name="settings">settings object</param>
        void Validate(ISettings settings);
    }
}
