/*
 * Logging levels; their underlying values follow declaration order, from Error at 0 to Debug at 3.
 */
#region Using Directives


#endregion
using Board.Reporting.Snapshot.Config;

namespace Board.Reporting.Snapshot.Config
{
	public enum LoggerLevel
	{
		Error,
		Warning,
		Verbose,
		Debug
	}
}
