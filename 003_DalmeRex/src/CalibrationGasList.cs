using System;
using System.Collections.Generic;

namespace DalmeRex
{
	/// <summary>
	/// The calibration gases of compliance testing, one entry a line in a long setting.
	/// </summary>
	public class CalibrationGasList : List<string>
	{
		private const string ConfigKey = "ComplianceTesting.CalibrationGases";

		public CalibrationGasList(Config config)
		{
			AddRange(config.getValueLong(ConfigKey, string.Empty).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
		}

		public void Save(Config config)
		{
			config.setValueLong(ConfigKey, string.Join("\n", this));
		}
	}
}
