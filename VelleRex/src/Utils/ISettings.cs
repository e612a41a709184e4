namespace VelleRex.Utils
{
    /// <summary>
    /// interface for settings holder
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// check if setting exists
        /// </summary>
        /// <param name="valueId">value id</param>
        /// <returns>if setting exists </returns>
        bool HasValue(string valueId);
        /// <summary>
        /// gets the setting value from id
        /// </summary>
        /// <param name="valueId">value id</param>
        /// <returns>value as object</returns>
        object GetValue(string valueId);
        /// <summary>
        /// sets the value from id
        /// </summary>
        /// <param name="valueId">value id</param>
        /// <param name="value">value as object</param>
        void SetValue(string valueId, object value);
        /// <summary>
        /// gets the count of settings
        /// </summary>
        int Count { get; }
    }
}
