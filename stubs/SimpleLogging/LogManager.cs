// Replacement of the maker's Gallenia.SimpleLogging package, own code written from the kit's calls; it
// hands on to log4net.
using System;

namespace Gallenia.SimpleLogging
{
    public interface ILog
    {
        void Debug(object message);
    }

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new Log4NetLog(log4net.LogManager.GetLogger(type));
        }

        private sealed class Log4NetLog : ILog
        {
            private readonly log4net.ILog _log;

            public Log4NetLog(log4net.ILog log)
            {
                _log = log;
            }

            public void Debug(object message)
            {
                _log.Debug(message);
            }
        }
    }
}
