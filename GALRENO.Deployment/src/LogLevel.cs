/*
 * Severity sent with each log line, written as its prefix.
 */
namespace GALRENO.Deployment
{
	public enum LogLevel
	{
		INFO = 0,
		WARN = 1,
		ERROR = 2
	}
}
