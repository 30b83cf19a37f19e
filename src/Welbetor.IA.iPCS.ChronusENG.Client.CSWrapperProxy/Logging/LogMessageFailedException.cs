using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging
{
    /// <summary>
    /// Thrown when the logging message throw exception.
    /// </summary>
    [Serializable]
    public class LogMessageFailedException : ChronusEngineeringException
    {
        /// <summary>
        /// Initializes a new instance of the LogMessageFailedException class without error message or a reference to the inner exception that is the cause of this exception.
        /// </summary>
        public LogMessageFailedException(): base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the LogMessageFailedException class with a specified error message.
        /// </summary>
        /// <param name="message">the error messages that explain the reason for the exception.</param>
        public LogMessageFailedException(string message): base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LogMessageFailedException class with a specified error message and one inner exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public LogMessageFailedException(string message, Exception innerException): base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LogMessageFailedException class with an ErrorCode.
        /// </summary>
        /// <param name="errorCode">The detail error code.</param>
        public LogMessageFailedException(ErrorCode errorCode): base(errorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LogMessageFailedException class with serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data.</param>
        /// <param name="context">The StreamingContext that contains contextual information.</param>
        protected LogMessageFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LogMessageFailedException class with an ErrorCode and an error message.
        /// </summary>
        /// <param name="errorCode">The detail error code.</param>
        /// <param name="msg">The error message that explains the reason for the exception.</param>
        public LogMessageFailedException(ErrorCode errorCode, string msg) : base(errorCode, msg)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LogMessageFailedException class with an ErrorCode, an error message and one inner exception.
        /// </summary>
        /// <param name="errorCode">The detail error code.</param>
        /// <param name="msg">The error messages that explain the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public LogMessageFailedException(ErrorCode errorCode, string msg, Exception inner) : base(errorCode, msg, inner)
        {
        }
    }
}
