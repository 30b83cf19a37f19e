using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.Log
{
    /// <summary>
    /// A logger that writes messages of each level.
    /// </summary>
    public interface ILogger
    {
        void Debug(string message);

        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Fatal(string message);
    }

    /// <summary>
    /// Hands out the loggers: each appends its messages to &lt;logger name&gt;.log in the running program's folder.
    /// </summary>
    public class LoggerManager
    {
        private static readonly LoggerManager instance = new LoggerManager();

        private readonly Dictionary<string, ILogger> loggers = new Dictionary<string, ILogger>();

        private string folder;

        private LoggerManager()
        {
        }

        /// <summary>
        /// Gets the singleton instance
        /// </summary>
        public static LoggerManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Sets the folder the log files are written to.
        /// </summary>
        public void Initialize()
        {
            this.folder = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Gets the logger of the given name.
        /// </summary>
        /// <param name="name">The logger name.</param>
        /// <returns>The logger.</returns>
        public ILogger GetLogger(string name)
        {
            lock (this.loggers)
            {
                ILogger logger;
                if (!this.loggers.TryGetValue(name, out logger))
                {
                    logger = new FileLogger(Path.Combine(this.folder, name + ".log"));
                    this.loggers.Add(name, logger);
                }

                return logger;
            }
        }

        /// <summary>
        /// Appends each message with its time and level to one file.
        /// </summary>
        private class FileLogger : ILogger
        {
            private readonly string path;

            public FileLogger(string path)
            {
                this.path = path;
            }

            public void Debug(string message)
            {
                this.Write("DEBUG", message);
            }

            public void Info(string message)
            {
                this.Write("INFO", message);
            }

            public void Warn(string message)
            {
                this.Write("WARN", message);
            }

            public void Error(string message)
            {
                this.Write("ERROR", message);
            }

            public void Fatal(string message)
            {
                this.Write("FATAL", message);
            }

            private void Write(string level, string message)
            {
                lock (this)
                {
                    File.AppendAllText(this.path, string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
                }
            }
        }
    }
}
