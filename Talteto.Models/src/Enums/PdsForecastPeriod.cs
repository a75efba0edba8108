/*
 * Forecast period lengths numbered 0 to 2, with Monthly as the default.
 */
namespace Talteto.Models.Enums
{
	public enum PdsForecastPeriod
	{
		Monthly,
		Weekly,
		Daily
	}
}
