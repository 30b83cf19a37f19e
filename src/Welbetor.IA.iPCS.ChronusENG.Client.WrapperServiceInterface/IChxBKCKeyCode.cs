using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The licence key check of CENTUM VP.
    /// </summary>
    [ServiceContract]
    public interface IChxBKCKeyCode
    {
        /// <summary>
        /// Checks the key code of a package; true when CENTUM VP is authorized.
        /// </summary>
        [OperationContract]
        bool CheckKeyCode(string packageName);
    }
}
