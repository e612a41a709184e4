namespace DalmeRex
{
	public static class Address
	{
		/// <summary>
		/// The city line of an address: "ZIP City", without blanks where a part is empty.
		/// </summary>
		public static string CompleteCity(string strZIPCode, string strCity)
		{
			return ((strZIPCode ?? "").Trim() + " " + (strCity ?? "").Trim()).Trim();
		}
	}
}
