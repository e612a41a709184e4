namespace DalmeRex
{
	/// <summary>
	/// The fuels of compliance testing.
	/// </summary>
	public class ComplianceTestingFuelList : LongSettingList
	{
		public ComplianceTestingFuelList(Config config) : base(config, "ComplianceTesting.Fuels")
		{
		}
	}
}
