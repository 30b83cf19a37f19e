// Stand-in for CENTUM VP (UGS): a custom controller, as read from the [CustomController] section of project.txt.
namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel
{
    /// <summary>
    /// A custom controller of a project.
    /// </summary>
    public class CustomControllerInfo
    {
        public string ControllerDisplayName { get; set; }

        public long ControllerType { get; set; }
    }
}
