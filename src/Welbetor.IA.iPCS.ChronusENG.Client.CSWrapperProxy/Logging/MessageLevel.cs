namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging
{
    /// <summary>
    /// Enum definition for Message Level
    /// </summary>
    public enum MessageLevel
    {
        /// <summary>
        /// debug
        /// </summary>
        Debug,

        /// <summary>
        /// info
        /// </summary>
        Info,

        /// <summary>
        /// warn
        /// </summary>
        Warn,
        
        /// <summary>
        /// error
        /// </summary>
        Error,

        /// <summary>
        /// fatal error
        /// </summary>
        Fatal
    }
}
