using System.Collections.Generic;
using System.Globalization;

using Obbera.Base;

namespace VelleRex.Utils
{
    /// <summary>
    /// Implements a settings validator which checks that all mandatory settings are available.
    /// </summary>
    public class CheckMandatorySettings : ISettingsValidator
    {
        private IList<string> mandatorySettings;

        /// <summary>
        /// Constructor for CheckMandatorySettings.
        /// </summary>
        /// <param name="mandatorySettings">a target mandatory settings</param>
        public CheckMandatorySettings(IList<string> mandatorySettings)
        {
            this.mandatorySettings = mandatorySettings;
        }

        /// <summary>
        /// Validation routine for sttings.
        /// </summary>
        /// <param name="settings">a target settings</param>
        public void Validate(ISettings settings)
        {
            foreach (string mandatorySetting in this.mandatorySettings)
                if (!settings.HasValue(mandatorySetting))
                    throw new InvalidSettingsException(string.Format(CultureInfo.CurrentCulture,
                        Localize.GetText(App.GetResourceManager(), "Instrument.MissingSetting"), mandatorySetting));
        }
    }
}
