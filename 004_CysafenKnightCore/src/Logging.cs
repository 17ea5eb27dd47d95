/*
 * Routes diagnostic messages to one TraceSource named "DownloadManager". The static constructor
 * builds it once, enables verbose and activity-tracing levels and turns on auto-flush. If that
 * setup throws a ConfigurationException, the source stays null and both LogMessage overloads do
 * nothing.
 */
using System.Diagnostics;

namespace Cysafen.Knight.Core
{
    public static class Logging
    {
        private static TraceSource _dmTraceSource;
        static Logging()
        {

            try
            {
                Trace.AutoFlush = true;
                _dmTraceSource = new TraceSource("DownloadManager");
                SourceLevels sourceLevels = SourceLevels.Verbose | SourceLevels.ActivityTracing;
                _dmTraceSource.Switch = new SourceSwitch("mySwitch", sourceLevels.ToString());
                _dmTraceSource.Switch.Level = sourceLevels;
            }
            catch (global::System.Configuration.ConfigurationException)
            {
                _dmTraceSource = null;
            }
        }
        public static void LogMessage(TraceEventType level, string message)
        {
            if (_dmTraceSource != null)
            {
                Logging.TraceSource.TraceEvent(level, 0, message);
            }
        }
        public static void LogMessage(TraceEventType eventType, string format, params object[] args)
        {
            if (_dmTraceSource != null)
            {
                Logging.TraceSource.TraceEvent(eventType, 0, format, args);
            }
        }
        /// <summary>
        /// Can return null after a failed setup, so callers that use the source directly must check
        /// it before tracing.
        /// </summary>
        public static TraceSource TraceSource
        {
            get { return _dmTraceSource; }
        }
    }
}
