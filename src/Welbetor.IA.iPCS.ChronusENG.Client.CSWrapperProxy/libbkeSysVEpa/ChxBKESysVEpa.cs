/*
 * Returns the matrix names for a project and station by calling the static legacy wrapper, which
 * fills matrixNameList in place. Its return code is passed back as Result along with the list,
 * without any check or logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVEpa;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVEpa;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeSysVEpa
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKESysVEpa : IChxBKESysVEpa
    {
        public GetMatrixListResult ChxSysVGetMatrixList(string project, string stnName)
        {
            GetMatrixListResult matrixListResult = new GetMatrixListResult();
            List<string> matrixNameList = new List<string>();
            uint retCode = Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVEpa.ChxBKESysVEpa.ChxSysVGetMatrixList(project, stnName, matrixNameList);

            matrixListResult.Result = retCode;
            matrixListResult.MatrixName = matrixNameList;
            return matrixListResult;
        }
    }
}
