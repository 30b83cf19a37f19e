using System;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// The WCF client side cs wrapper ChxBKCKeyCode.
    /// </summary>
    [ServiceBehavior(
    InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKCKeyCode : IChxBKCKeyCode
    {
        /// <summary>
        /// Checks the key code.
        /// </summary>
        /// <param name="packageName">The name of the package.</param>
        /// <returns><c>true</c> if CENTUM VP is authorized; otherwise, <c>false</c>.</returns>
        public bool CheckKeyCode(string packageName)
        {
            // This class keeps no state, so the single shared instance can serve every client; the
            // check itself is done by the CSWrapper class of the same name.
            return CSWrapper.ChxBKCKeyCode.CheckKeyCode(packageName);
        }
    }
}
