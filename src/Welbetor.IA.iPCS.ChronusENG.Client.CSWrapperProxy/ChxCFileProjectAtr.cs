/*
 * Tells a WCF client whether the project at a given path has a valid version, using a
 * CSWrapper.ChxCFileProjectAtr that is created and disposed on each call.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// The WCF client side cs wrapper ChxCFileProjectAtr.
    /// </summary> 
    [ServiceBehavior(
InstanceContextMode = InstanceContextMode.PerSession,
ConcurrencyMode = ConcurrencyMode.Single)]
    public class ChxCFileProjectAtr : IChxCFileProjectAtr
    {
        ///<inheritdoc />
        public bool IsVersionValid(string projectPath)
        {
            bool result = false;
            using (CSWrapper.ChxCFileProjectAtr cfileProjectAttribute = new CSWrapper.ChxCFileProjectAtr())
            {
                // True only when Init succeeds for the path and IsRevisionUp returns false; a
                // failed Init gives false without calling IsRevisionUp.
                if (cfileProjectAttribute.Init(projectPath) && !cfileProjectAttribute.IsRevisionUp())
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
