namespace DalmeRex
{
	/// <summary>
	/// The calibration gases of compliance testing.
	/// </summary>
	public class CalibrationGasList : LongSettingList
	{
		public CalibrationGasList(Config config) : base(config, "ComplianceTesting.CalibrationGases")
		{
		}
	}
}
