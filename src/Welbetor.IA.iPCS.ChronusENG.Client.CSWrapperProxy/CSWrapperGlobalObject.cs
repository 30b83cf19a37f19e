using System.Collections.Generic;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// To save the global object as singleton
    /// </summary>
    internal class CSWrapperGlobalObject
    {
        /// <summary>
        /// The singleton instance
        /// </summary>
        private static CSWrapperGlobalObject instance;

        /// <summary>
        /// Use for represent the file paths
        /// </summary>
        private Dictionary<string, FilePathObject> filePaths;

        /// <summary>
        /// Initializes a new instance of the CSWrapperGlobalObject class.
        /// </summary>
        private CSWrapperGlobalObject()
        {
            // Starts empty. FilePaths hands out this same dictionary, so entries any caller adds
            // are seen by every other caller.
            this.filePaths = new Dictionary<string, FilePathObject>();
        }

        /// <summary>
        /// Gets the singleton instance
        /// </summary>
        public static CSWrapperGlobalObject Instance
        {
            get
            {
                // The object is created on first access. Later accesses return the same object for
                // the life of the process.
                if (instance == null)
                {
                    instance = new CSWrapperGlobalObject();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the dictionary represents the attribute file paths
        /// </summary>
        public Dictionary<string, FilePathObject> FilePaths
        {
            get { return this.filePaths; }
        }
    }
}
