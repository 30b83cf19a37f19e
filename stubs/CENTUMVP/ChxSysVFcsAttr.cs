// Stand-in for CENTUM VP: counts the drawing files (DR*.edf) of an FCS folder; FAILURE_OPEN when the folder is missing.
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// FCS attributes of the system view.
    /// </summary>
    public class ChxSysVFcsAttr
    {
        /// <summary>
        /// Counts the drawing files of the FCS folder (a path of its own or under the project folder).
        /// </summary>
        public FcsAttrErrorType GetFcsDrawingCout(string project, string fcs, out int number)
        {
            number = 0;
            string folder = Path.Combine(project, fcs);
            if (!Directory.Exists(folder))
            {
                return FcsAttrErrorType.FAILURE_OPEN;
            }

            number = Directory.GetFiles(folder, "DR*.edf").Length;
            return FcsAttrErrorType.SUCCESS;
        }
    }

    /// <summary>
    /// Error type of the FCS attribute calls.
    /// </summary>
    public enum FcsAttrErrorType
    {
        SUCCESS,
        NO_OPEN_SYSALL_FILE,
        FAILURE_LINK,
        FAILURE_CENTUM,
        FAILURE_OPEN,
    }
}
