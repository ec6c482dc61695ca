/*
 * Logging contract with three message levels plus a separate exception method.
 */
namespace UnityHTTP
{
	public interface ILogger
	{
		void Log(string msg);

		void LogWarning(string msg);

		void LogError(string msg);

		void LogException(System.Exception e);
	}
}
