// Stand-in for CENTUM VP: reads the plant hierarchy from [PlantClass] of the project's project.txt
// (PlantName, PlantNo, ParentNo, PlantType, ObsOK, MsgOK, OpeOK, AckOK, SysOK).
using System;
using System.Collections.Generic;
using System.IO;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.bkhis;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda
{
    /// <summary>
    /// Plant hierarchy access.
    /// </summary>
    public class ChxBKEEdaPlantClass : IDisposable
    {
        /// <summary>The project's data is missing.</summary>
        public const uint ErrOpen = 0x20000401;

        /// <summary>The project's data has no [PlantClass].</summary>
        public const uint ErrNoData = 0x20000402;

        private string path;

        /// <summary>
        /// Opens the data of a registered project.
        /// </summary>
        public uint Open(string projectName, uint mode)
        {
            string file = StandIn.ProjectFile(projectName);
            path = File.Exists(file) ? file : null;
            return path == null ? ErrOpen : ResultCode.Success;
        }

        /// <summary>
        /// Reads the plant classes.
        /// </summary>
        public uint CustomList(List<ChxOdtPlantClass> list)
        {
            List<string[]> records = StandIn.ReadSection(path, "PlantClass");
            if (records == null)
            {
                return ErrNoData;
            }

            foreach (string[] r in records)
            {
                list.Add(new ChxOdtPlantClass
                {
                    PlantName = r[0], PlantNo = int.Parse(r[1]), ParentNo = int.Parse(r[2]), PlantType = int.Parse(r[3]),
                    ObsOK = int.Parse(r[4]), MsgOK = int.Parse(r[5]), OpeOK = int.Parse(r[6]), AckOK = int.Parse(r[7]), SysOK = int.Parse(r[8])
                });
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Closes the data.
        /// </summary>
        public void Close()
        {
            path = null;
        }

        /// <summary>
        /// Releases the accessor.
        /// </summary>
        public void Dispose()
        {
            path = null;
        }
    }
}
