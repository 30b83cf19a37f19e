// Stand-in for CENTUM VP (UGS): reads the constants (id, name) of the section named after the kind (e.g. [ControllerType]) of the session's project.txt.
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.Common;

namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors
{
    /// <summary>
    /// Reads constants of a kind.
    /// </summary>
    public class ConstantTypeAccessor : IConstantTypeAccessor
    {
        /// <summary>
        /// Reads the constants of the kind; throws for an unknown session key.
        /// </summary>
        public Dictionary<long, string> ReadConstants(ConstantType type, string sessionKey)
        {
            return ProjectAccessor.Records(sessionKey, type.ToString()).ToDictionary(r => long.Parse(r[0]), r => r[1]);
        }
    }
}
