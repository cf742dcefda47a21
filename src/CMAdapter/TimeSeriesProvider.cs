/*
 * Declares two empty time series provider classes with no members.
 */
namespace CMAdapter
{
	#region CMCLTimeSeries
	public class ATimeSeriesProvider
	{
	}

	public class ATimeSeriesProvider_Array
	{
	}
	#endregion
}
