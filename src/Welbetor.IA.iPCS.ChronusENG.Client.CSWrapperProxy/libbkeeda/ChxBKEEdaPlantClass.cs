/*
 * Exposes the custom plant-class list as a service operation. The method opens a native
 * plant-class object for a project and mode, fetches its custom list, and copies each entry's
 * name, numbers, type and permission flags into service types. The object is disposed on both the
 * failure and the success path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.bkhis;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEEdaPlantClass : IChxBKEEdaPlantClass
    {
        public CustomListResult CustomList(string project, uint mode)
        {
            CustomListResult result = new CustomListResult();

            CSWrapper.libbkeeda.ChxBKEEdaPlantClass plantClass = new CSWrapper.libbkeeda.ChxBKEEdaPlantClass();

            List<ChxOdtPlantClass> customPlantListResult = new List<ChxOdtPlantClass>();

            // A nonzero open result returns at once with an empty list; Close is not called, only
            // Dispose.
            UInt32 ret = plantClass.Open(project, mode);
            if (ret != 0)
            {
                result.Result = ret;
                result.CustomPlantList = customPlantListResult;
                plantClass.Dispose();
                return result;
            }

            List<CSWrapper.bkhis.ChxOdtPlantClass> customPlantList = new List<CSWrapper.bkhis.ChxOdtPlantClass>();

            // The returned code goes into Result, but the entries collected are copied whatever
            // that code is.
            UInt32 customListRet = plantClass.CustomList(customPlantList);

            foreach (CSWrapper.bkhis.ChxOdtPlantClass eachPlantClass in customPlantList)
            {
                ChxOdtPlantClass tempPlantClass = new ChxOdtPlantClass();
                tempPlantClass.PlantName = eachPlantClass.PlantName;
                tempPlantClass.PlantNo = eachPlantClass.PlantNo;
                tempPlantClass.ParentNo = eachPlantClass.ParentNo;
                tempPlantClass.PlantType = eachPlantClass.PlantType;
                tempPlantClass.ObsOK = eachPlantClass.ObsOK;
                tempPlantClass.MsgOK = eachPlantClass.MsgOK;
                tempPlantClass.OpeOK = eachPlantClass.OpeOK;
                tempPlantClass.AckOK = eachPlantClass.AckOK;
                tempPlantClass.SysOK = eachPlantClass.SysOK;
                customPlantListResult.Add(tempPlantClass);
            }
            result.CustomPlantList = customPlantListResult;
            result.Result = customListRet;

            // Close then Dispose, in that order, on the normal path.
            plantClass.Close();
            plantClass.Dispose();
            plantClass = null;

            return result;
        }
    }
}
