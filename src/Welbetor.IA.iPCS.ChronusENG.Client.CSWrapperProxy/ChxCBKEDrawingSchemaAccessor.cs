/*
 * Serves instance-definition data from a drawing schema as a single-instance WCF service that
 * wraps a CSWrapper.ChxCBKEDrawingSchemaAccessor. Initialize records the schema folder. The first
 * ReadInstData after that loads the schema on a dedicated STA thread, then reads the requested
 * instance and copies the CSWrapper structures into the WCF contract types. The
 * readDrawSchemaSuccessful flag links these steps, so the schema is read once per Initialize and
 * the load is retried after a failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;


namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxCBKEDrawingSchemaAccessor : IChxCBKEDrawingSchemaAccessor,IDisposable
    {
        private CSWrapper.IChxCBKEDrawingSchemaAccessor accessor;
        private string drawSchemaFolder;
        private bool readDrawSchemaSuccessful;
        public ChxCBKEDrawingSchemaAccessor()
        {
            if (accessor == null)
            {
                accessor = new CSWrapper.ChxCBKEDrawingSchemaAccessor();
            }
            readDrawSchemaSuccessful = false;
        }

        public void Initialize(string schemaFolderPath)
        {
            drawSchemaFolder = schemaFolderPath;
            // Clearing the flag makes the next ReadInstData reload the schema from the new folder.
            readDrawSchemaSuccessful = false;
        }

        public ReadInstDataResult ReadInstData(string id, string subId, string inst)
        {
            ReadInstDataResult result = new ReadInstDataResult();
            if (!readDrawSchemaSuccessful)
            {
                uint readDrwSchemaResult = 0;
                // The schema read runs on its own thread set to the single-threaded apartment and
                // is joined at once, so the caller still waits for it; the lambda writes its code
                // into readDrwSchemaResult.
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    readDrwSchemaResult = accessor.ReadDrawSrcSchema(drawSchemaFolder);
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();
                thread.Join();
                // On a failed load the code is returned with an empty ChxCBKEInstData and the flag
                // stays false, so the next call tries the load again.
                if (readDrwSchemaResult != 0)
                {
                    result.Result = readDrwSchemaResult;
                    result.InstData = new ChxCBKEInstData();
                    return result;
                }
                readDrawSchemaSuccessful = true;
            }


            CSWrapper.ChxCBKEInstData instData = default(CSWrapper.ChxCBKEInstData);
            // instData starts as the default value and is filled through the ref parameter; on a
            // nonzero code it is not read.
            result.Result = accessor.ReadInstData(id, subId, inst, ref instData);

            if(result.Result != 0)
            {
                LoggingManager.Instance.LogMessage(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "Error Code {0}: An error has occurred while retrieving inst data for {1} in {2} type", result.Result, id, inst),
                     MessageLevel.Error);
                // On a read error the result carries only the code; no instance data is assigned
                // here.
                return result;
            }

            // Each collection is copied element by element into new contract-type objects, so the
            // returned result uses only WCF contract types.
            ChxCBKEInstData clientInstData = new ChxCBKEInstData();
            clientInstData.DefaultInf = instData.DefaultInf;
            foreach (string type in instData.InstAry)
            {
                clientInstData.InstAry.Add(type);
            }

            foreach (CSWrapper.ChxCBKEColData colData in instData.ColDataPtrAry)
            {
                ChxCBKEColData clientColData = new ChxCBKEColData();
                // The source field CheckFncParm maps to the contract field CheckFncParam.
                clientColData.CheckFncParam = colData.CheckFncParm;
                clientColData.CheckFnc = colData.CheckFnc;
                clientColData.CmbDataFnc = colData.CmbDataFnc;
                foreach (string item in colData.ComboItem)
                {
                    clientColData.ComboItem.Add(item);
                }
                clientColData.DataID = colData.DataID;
                clientColData.DataIndex = colData.DataIndex;
                clientColData.Max = colData.Max;
                clientColData.MaxLen = colData.MaxLen;
                clientColData.Min = colData.Min;
                clientColData.Title = colData.Title;
                clientColData.Type = colData.Type;
                foreach (int titleId in colData.TitleIDAry)
                {
                    clientColData.TitleIDAry.Add(titleId);
                }
                clientInstData.ColDataPtrAry.Add(clientColData);
            }

            // LimitData may be null; in that case the client's LimitData keeps whatever the
            // ChxCBKEInstData constructor gave it.
            if (instData.LimitData != null)
            {
                CSWrapper.ChxCBKELimitData limitData = instData.LimitData;
                ChxCBKELimitData clientLimitData = new ChxCBKELimitData();
                foreach (string limitDataId in limitData.IDArray)
                {
                    clientLimitData.IDArray.Add(limitDataId);
                }

                foreach (CSWrapper.ChxCBKELimitItem limitItem in limitData.LimitItemPtrAry)
                {
                    ChxCBKELimitItem clientLimitItem = new ChxCBKELimitItem();
                    foreach (string limitItemId in limitItem.IDArray)
                    {
                        clientLimitItem.IDArray.Add(limitItemId);
                    }
                    clientLimitItem.SetParam = limitItem.SetParam;
                    clientLimitData.LimitItemPtrAry.Add(clientLimitItem);
                }
                clientInstData.LimitData = clientLimitData;
            }
            result.InstData = clientInstData;
            return result;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the wrapped accessor is released; the interface reference is cast to
                // IDisposable to do so.
                if (accessor != null)
                {
                    ((IDisposable)accessor).Dispose();
                    accessor = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
