// Stand-in for the vendor library Viman.Library.Common (logging): LogManager.GetLogger gives a logger whose Error
// appends a dated line to log.txt beside the exe; there is no log configuration.
using System;
using System.IO;

namespace Viman.Library.Common.Log
{
    public interface ILog
    {
        void Error(object msg);
    }

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new FileLog(type);
        }

        private sealed class FileLog : ILog
        {
            private static readonly object Sync = new object();
            private readonly string _name;

            public FileLog(Type type) { _name = type == null ? "" : type.FullName; }

            public void Error(object msg)
            {
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ERROR " + _name + " - " + msg + Environment.NewLine;
                try
                {
                    lock (Sync)
                        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"), line);
                }
                catch (IOException) { }               // logging never breaks the caller
                catch (UnauthorizedAccessException) { }
            }
        }
    }
}
