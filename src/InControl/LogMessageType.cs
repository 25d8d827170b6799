/*
 * Three log severities: info, warning and error.
 */
namespace InControl
{
	public enum LogMessageType
	{
		Info,
		Warning,
		Error
	}
}
