// Stand-in for CENTUM VP (UGS): the state of a data model object; reads and writes nothing.
namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel
{
    /// <summary>
    /// State of a data model object.
    /// </summary>
    public enum DataState
    {
        Valid,
        Invalid,
    }
}
