// Stand-in for CENTUM VP (UGS): reads the [Controller] records (line ID, Name, ControllerType, Description) of the session's project.txt.
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel;

namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors
{
    /// <summary>
    /// Reads the controllers of a line.
    /// </summary>
    public class LineAccessor : ILineAccessor
    {
        /// <summary>
        /// Reads the controllers whose line ID is the line's; throws for an unknown session key.
        /// </summary>
        public List<Controller> ReadControllers(Line line, string sessionKey)
        {
            return ProjectAccessor.Records(sessionKey, "Controller").Where(r => long.Parse(r[0]) == line.ID)
                .Select(r => new Controller { Name = r[1], ControllerType = long.Parse(r[2]), Description = r[3] }).ToList();
        }
    }
}
