// Stand-in for CENTUM VP (UGS): reads constants; reads and writes nothing itself.
using System.Collections.Generic;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.Common;

namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors
{
    /// <summary>
    /// Reads constants of a kind.
    /// </summary>
    public interface IConstantTypeAccessor
    {
        /// <summary>
        /// Reads the constants (id, name) of the kind in the session's project.
        /// </summary>
        Dictionary<long, string> ReadConstants(ConstantType type, string sessionKey);
    }
}
