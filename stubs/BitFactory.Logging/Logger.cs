// Stand-in for BitFactory.Logging's Logger (the library is not served by any registry):
// only the calls the programs make.
namespace BitFactory.Logging
{
    public abstract class Logger
    {
        public void LogDebug(string message) => Log("DEBUG", message);
        public void LogInfo(string message) => Log("INFO", message);
        public void LogWarning(string message) => Log("WARNING", message);
        public void LogError(string message) => Log("ERROR", message);
        public void LogCritical(string message) => Log("CRITICAL", message);

        protected abstract void Log(string level, string message);
    }
}
