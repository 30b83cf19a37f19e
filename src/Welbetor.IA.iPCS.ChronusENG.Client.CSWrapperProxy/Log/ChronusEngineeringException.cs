/*
 * Defines an exception that carries an ErrorCode beside its message and keeps it across binary
 * serialization. The constructors that take a code chain into the three-argument one, which is the
 * only place that sets it. GetObjectData and the serialization constructor must use the same
 * "ErrorCode" key and int form.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG
{
    /// <summary>
    /// Detail error codes of ChronusENG exceptions.
    /// </summary>
    public enum ErrorCode
    {
    }

    /// <summary>
    /// The base of the exceptions ChronusENG throws.
    /// </summary>
    [Serializable]
    public class ChronusEngineeringException : Exception
    {
        /// <summary>
        /// Constructors without a code leave ErrorCode at its zero value.
        /// </summary>
        public ChronusEngineeringException()
        {
        }

        public ChronusEngineeringException(string message) : base(message)
        {
        }

        public ChronusEngineeringException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// When no message is given, the code's ToString text becomes the message.
        /// </summary>
        public ChronusEngineeringException(ErrorCode errorCode) : this(errorCode, errorCode.ToString())
        {
        }

        public ChronusEngineeringException(ErrorCode errorCode, string msg) : this(errorCode, msg, null)
        {
        }

        public ChronusEngineeringException(ErrorCode errorCode, string msg, Exception inner) : base(msg, inner)
        {
            this.ErrorCode = errorCode;
        }

        protected ChronusEngineeringException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // GetInt32 throws if the stream lacks this entry.
            this.ErrorCode = (ErrorCode)info.GetInt32("ErrorCode");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorCode", (int)this.ErrorCode);
        }

        /// <summary>
        /// Gets the detail error code.
        /// </summary>
        public ErrorCode ErrorCode { get; private set; }
    }
}
