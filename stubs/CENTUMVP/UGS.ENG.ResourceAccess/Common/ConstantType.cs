// Stand-in for CENTUM VP (UGS): the kinds of constants; each names the project.txt section its constants are read from.
namespace Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.Common
{
    /// <summary>
    /// Kinds of UGS constants.
    /// </summary>
    public enum ConstantType
    {
        ControllerType,
    }
}
