/*
 * Fetches the drawing comment for a project path from the legacy ChxEditFile wrapper, disposes the
 * wrapper after the call, and returns the wrapper's success flag.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVFile;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVFile;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeSysVFile
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxEditFileProxy : IChxEditFile
    {
        public bool GetDrawingComment(string vpProjectPath, out string drawingComment)
        {
            bool retCode = false;
            // The out parameter must be assigned before it can be passed by ref, so it starts
            // empty and stays empty unless the wrapper writes to it.
            drawingComment = string.Empty;
            using (ChxEditFile chxEditFile = new ChxEditFile())
            {
                retCode = chxEditFile.GetDrawingComment(vpProjectPath, ref drawingComment);
            }

            return retCode;
        }
    }
}
