// Stand-in for CENTUM VP (UGS): a line of a project, as read from the [Line] section of project.txt.
namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel
{
    /// <summary>
    /// A line of a UGS project.
    /// </summary>
    public class Line
    {
        /// <summary>
        /// Creates a line with its ID; the stand-in keeps nothing else of the arguments.
        /// </summary>
        public Line(long id, int number, int version, DataState state)
        {
            this.ID = id;
        }

        public long ID { get; private set; }

        public long LineType { get; set; }

        public string Line1TCPAddress { get; set; }

        public string Line2TCPAddress { get; set; }

        public string Line1SerialDevice { get; set; }

        public string Line2SerialDevice { get; set; }
    }
}
