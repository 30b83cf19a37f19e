// Stand-in for CENTUM VP (UGS): reads the controllers of a line; reads and writes nothing itself.
using System.Collections.Generic;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel;

namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors
{
    /// <summary>
    /// Reads the controllers of a line.
    /// </summary>
    public interface ILineAccessor
    {
        /// <summary>
        /// Reads the controllers of the line in the session's project.
        /// </summary>
        List<Controller> ReadControllers(Line line, string sessionKey);
    }
}
