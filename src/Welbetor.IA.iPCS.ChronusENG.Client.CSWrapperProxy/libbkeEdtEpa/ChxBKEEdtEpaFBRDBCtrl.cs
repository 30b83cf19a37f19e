/*
 * Serves lists of devices and of block IDs read from a project station's FBR database through the
 * legacy CSWrapper controller. Both methods follow the same order: create a controller, open the
 * database for the project and station, query it, close it and dispose the controller. If the open
 * fails, the query is skipped and the result carries the open's error code, an empty list and
 * Newest set to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeEdtEpa;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeEdtEpa;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeEdtEpa
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEEdtEpaFBRDBCtrl : IChxBKEEdtEpaFBRDBCtrl
    {
        public GetDeviceListResult GetDeviceList(string projectName, string stationName)
        {
            GetDeviceListResult getDeviceListResult = new GetDeviceListResult();
            List<string> deviceList = new List<string>();
            Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeEdtEpa.ChxBKEEdtEpaFBRDBCtrl fbrDBCtrl = new Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeEdtEpa.ChxBKEEdtEpaFBRDBCtrl();

            // A nonzero code from the open means the database is not open, so the method returns
            // before querying and does not call CloseFBRDB.
            uint retCode = fbrDBCtrl.OpenFBRDB(projectName, stationName);
            if (retCode != 0)
            {
                getDeviceListResult.Result = retCode;
                getDeviceListResult.DeviceList = deviceList;
                getDeviceListResult.Newest = false;
                fbrDBCtrl.Dispose();
                return getDeviceListResult;
            }

            bool newest = false;
            // The wrapper fills deviceList in place and sets newest by ref. Its return code
            // becomes Result even when nonzero, together with whatever entries were added.
            retCode = fbrDBCtrl.GetDeviceList(projectName, stationName, deviceList, ref newest);
            getDeviceListResult.Result = retCode;
            getDeviceListResult.DeviceList = deviceList;
            getDeviceListResult.Newest = newest;

            // Close runs whether or not the query succeeded, and its return code is not checked.
            fbrDBCtrl.CloseFBRDB(projectName, stationName);
            fbrDBCtrl.Dispose();
            fbrDBCtrl = null;

            return getDeviceListResult;
        }

        public GetBlockIDListResult GetBlockIDList(string projectName, string stationName, string deviceTagName)
        {
            GetBlockIDListResult getBlockIDListResult = new GetBlockIDListResult();
            List<string> blockIDList = new List<string>();
            Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeEdtEpa.ChxBKEEdtEpaFBRDBCtrl fbrDBCtrl = new Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeEdtEpa.ChxBKEEdtEpaFBRDBCtrl();

            uint retCode = fbrDBCtrl.OpenFBRDB(projectName, stationName);
            if (retCode != 0)
            {
                getBlockIDListResult.Result = retCode;
                getBlockIDListResult.BlockIDList = blockIDList;
                getBlockIDListResult.Newest = false;
                fbrDBCtrl.Dispose();
                return getBlockIDListResult;
            }

            bool newest = false;
            // Same pattern as GetDeviceList, with deviceTagName also passed to the query and the
            // entries collected into blockIDList.
            retCode = fbrDBCtrl.GetBlockIDList(projectName, stationName, deviceTagName, blockIDList, ref newest);
            getBlockIDListResult.Result = retCode;
            getBlockIDListResult.BlockIDList = blockIDList;
            getBlockIDListResult.Newest = newest;

            fbrDBCtrl.CloseFBRDB(projectName, stationName);
            fbrDBCtrl.Dispose();
            fbrDBCtrl = null;

            return getBlockIDListResult;
        }
    }
}
