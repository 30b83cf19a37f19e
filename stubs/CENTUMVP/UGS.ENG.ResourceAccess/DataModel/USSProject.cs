// Stand-in for CENTUM VP (UGS): the project a session is closed for; reads and writes nothing.
namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel
{
    /// <summary>
    /// A UGS project.
    /// </summary>
    public class USSProject
    {
        public string Name { get; set; }
    }
}
