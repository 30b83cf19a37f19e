// Stand-in for CENTUM VP (UGS): reads the custom controllers of a project; reads and writes nothing itself.
using System.Collections.Generic;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel;

namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors
{
    /// <summary>
    /// Reads the custom controllers of a project.
    /// </summary>
    public interface ICustomControllerInfoAccessor
    {
        /// <summary>
        /// Sets the project folder to read.
        /// </summary>
        void Initialize(string path);

        /// <summary>
        /// Reads all custom controllers of the project.
        /// </summary>
        List<CustomControllerInfo> GetAllCustomControllerInfos();

        /// <summary>
        /// Forgets the project.
        /// </summary>
        void Uninitialize();
    }
}
