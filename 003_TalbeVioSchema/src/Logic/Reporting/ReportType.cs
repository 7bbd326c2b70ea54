namespace TalbeVio.Schema.Logic.Reporting
{
	/// <summary>
	/// Represents Report objects
	/// </summary>
	public class ReportType
	{
		public ReportType()
		{
		}
	}
}
