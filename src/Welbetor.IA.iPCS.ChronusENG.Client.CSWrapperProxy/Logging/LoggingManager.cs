using System;
using Welbetor.IA.iPCS.ChronusENG.Log;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging
{
    /// <summary>
    /// A class to manage the logs.
    /// </summary>
    public class LoggingManager
    {
        /// <summary>
        /// Private logger
        /// </summary>
        private ILogger logger;
        
        /// <summary>
        /// A singleton instance of this class
        /// </summary>
        private static LoggingManager instance;

        /// <summary>
        /// Max length for logging.
        /// </summary>
        private const int MAX_LOG_LENGTH = 1000;

        /// <summary>
        /// Logger Name
        /// </summary>
        private readonly string loggerName = "client";

        /// <summary>
        /// Prevents a default instance of the LoggingManager class from being created.
        /// </summary>
        /// <exception cref="Exception">Exception happen when initialize or get logger</exception>
        private LoggingManager()
        {
            // The logging backend is initialized when the singleton is first built. If Initialize
            // or GetLogger throws, the exception leaves Instance, instance stays null, and the
            // next access tries again.
            LoggerManager.Instance.Initialize();
            this.logger = LoggerManager.Instance.GetLogger(loggerName);
        }

        /// <summary>
        /// Gets an singleton instance
        /// </summary>
        public static LoggingManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LoggingManager();
                }

                return instance;
            }
        }
        
        /// <summary>
        /// Legacy wrapper error message format. [Source, Wrapper, ErrorValue]
        /// </summary>
        public static readonly string FailLegacyWrapper = "Failed to execute CENTUM legacy wrapper [Source: {0}; Wrapper: {1}; Error: 0x{2:X8}]";

        /// <summary>
        /// Legacy wrapper error message format. [Source, Wrapper, FuncParam, ErrorValue]
        /// </summary>
        public static readonly string FailLegacyWrapperWithParam = "Failed to execute CENTUM legacy wrapper [Source: {0}; Wrapper: {1}; Param: {2}; Error: 0x{3:X8}]";

        #region Methods

        /// <summary>
        /// Log the message to the file.
        /// </summary>
        /// <param name="logStatement">The message which need to log</param>
        /// <param name="messageType">The message level which is using to log.</param>
        /// <exception cref="LogMessageFailedException">A wrapping exception was thrown for a SystemException.</exception>
        public void LogMessage(string logStatement, MessageLevel messageType)
        {
            if (string.IsNullOrEmpty(logStatement))
            {
                // Empty strings are rejected too, with the same exception type. This throw is
                // outside the try, so it is not wrapped in LogMessageFailedException.
                throw new ArgumentNullException("logStatement");
            }

            try
            {
                // Long messages are written in 1000-character chunks. For 2500 characters:
                // splitter is 2 and remainder is 500, giving [0,1000) and [1000,2000), each with
                // "->" appended, then [2000,2500) as is. For exactly 2000 characters, both chunks
                // end in "->" and no last part is written.
                if (logStatement.Length > MAX_LOG_LENGTH)
                {
                    int splitter = (int)Math.Floor(logStatement.Length / new decimal(MAX_LOG_LENGTH));
                    int remainder = logStatement.Length % MAX_LOG_LENGTH;

                    for (int i = 0; i < splitter; ++i)
                    {
                        string splittedString = logStatement.Substring(i * MAX_LOG_LENGTH, MAX_LOG_LENGTH) + "->";
                        this.WriteMessage(splittedString, messageType);
                    }

                    if (remainder > 0)
                    {
                        string lastPartString = logStatement.Substring(splitter * MAX_LOG_LENGTH);
                        this.WriteMessage(lastPartString, messageType);
                    }
                }
                else
                {
                    this.WriteMessage(logStatement, messageType);
                }
            }
            catch (SystemException ex)
            {
                // Any SystemException from splitting or from the logger reaches callers as one
                // exception type, with the original kept as the inner exception.
                throw new LogMessageFailedException("Failed to log the message. Please restart the application", ex);
            }
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Call the corresponding method depends on the message level.
        /// </summary>
        /// <param name="log">The log message</param>
        /// <param name="messageType">The message level which is using to log</param>
        private void WriteMessage(string log, MessageLevel messageType)
        {
            // A level outside the five defined values writes nothing and raises no error.
            switch (messageType)
            {
                case MessageLevel.Debug:
                    this.logger.Debug(log);
                    break;
                case MessageLevel.Info:
                    this.logger.Info(log);
                    break;
                case MessageLevel.Warn:
                    this.logger.Warn(log);
                    break;
                case MessageLevel.Error:
                    this.logger.Error(log);
                    break;
                case MessageLevel.Fatal:
                    this.logger.Fatal(log);
                    break;
            }
        }
        #endregion
    }
}
