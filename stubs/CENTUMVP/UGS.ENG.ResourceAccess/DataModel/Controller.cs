// Stand-in for CENTUM VP (UGS): a controller of a line, as read from the [Controller] section of project.txt.
namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel
{
    /// <summary>
    /// A controller on a line.
    /// </summary>
    public class Controller
    {
        public string Name { get; set; }

        public long ControllerType { get; set; }

        public string Description { get; set; }
    }
}
