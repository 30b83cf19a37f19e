/*
 * Reads configuration tables out of a memory-mapped engineering file and copies them into service
 * result types. It handles the alarm-process table, the user-information records and the
 * status-label tables. Each public method opens its own file map and finds an item's content
 * descriptor, which gives a record count, a byte offset from the file header and a per-record
 * pitch. It then marshals the records at header + offset, stepping by pitch, and closes the map in
 * a finally block. The single service instance holds only constants and static read-only ID lists,
 * so concurrent calls share no mutable state. Failures put the native return code in Result and
 * write an error log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtAlmDef;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.bkhis;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda
{
    /// <summary>
    /// This class provides access to the data of project configuration.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEDataAccessor : IChxBKEDataAccessor
    {
        /// <summary>
        /// <para>ALERT 16 level:from 00 level to 15 level.</para> 
        /// <para>Please refer legacy code from CHRONUS/ENG/Source/bkeutl</para>
        /// </summary>
        private const int alarmLevelMaxNumber = 16;

        /// <summary>
        /// Total count of color name. You can refer legacy from Chix_BKE_ALM_STATUS_BIT in CHRONUS/ENG/Source/BKEALMUTL/bkeeda/ChxBKEEdtAlmDef.h
        /// </summary>
        private const int totalStatusBitCount = 26;

        /// <summary>
        /// The list of all item ID in system status setting.
        /// </summary>
        private static readonly List<string> sysStsLabelItemIDs = new List<string>()
        {
            "DTST", "BLMD", "BLST",
            "ALST", "ALFL", "ALOF", "ALDT"
        };

        /// <summary>
        /// The list of the item ID of the alarm status in system status setting.
        /// </summary>
        private static readonly List<string> almStsLabelItemIDs = new List<string>()
        {
            "ALST"
        };

        /// <summary>
        /// The list of the item ID of the block status in system status setting.
        /// </summary>
        private static readonly List<string> blkStsLabelItemIDs = new List<string>()
        {
            "BLST"
        };

        /// <summary>
        /// Get the data of alarm process setting from the specified file.
        /// </summary>
        /// <param name="filePath">the file path.</param>
        /// <returns>the class obtained via proxy.AlarmProcListResult in WCF</returns>
        public AlarmProcListResult GetAlarmProcList(string filePath)
        {
            // Result is written only on failure; on success it keeps the value the result type is
            // constructed with.
            AlarmProcListResult returnResult = new AlarmProcListResult();

            IntPtr fileHeader = IntPtr.Zero;
            ChxBKEEdtContents edtContents = new ChxBKEEdtContents();
            // Item ID looked up in the mapped file's content index to find the alarm-process
            // table.
            string itemID = "APT";
            CSWrapper.libbkeeda.ChxBKEEdaFileMap fileMap = new CSWrapper.libbkeeda.ChxBKEEdaFileMap();

            try
            {
                // Opens the map and fills fileHeader and edtContents. fileMap is passed by ref so
                // the finally block closes the same instance that was opened.
                uint retGetEdtRes = GetEdtContents(filePath, itemID, out fileHeader, ref fileMap, ref edtContents);
                // A zero header counts as failure even with a success code, and Result then
                // carries that code unchanged.
                if (retGetEdtRes != (int)ChxBKEEdtErrCode.CHX_BKE_SUCCESS || fileHeader == IntPtr.Zero)
                {
                    returnResult.Result = retGetEdtRes;

                    string messageGetEdtRes = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "GetEdtContents", returnResult.Result);
                    LoggingManager.Instance.LogMessage(messageGetEdtRes, MessageLevel.Error);
                }
                else
                {
                    // The output is a fixed grid of 16 alarm levels by 26 status-bit units, so 416
                    // units are copied in total.
                    ChxBKEAlarmProcTbl alarmProcTbl = new ChxBKEAlarmProcTbl();
                    alarmProcTbl.ArrayProc = new ChxBKEAlmProcTbl[alarmLevelMaxNumber];
                    // The table is one record at header + Offset, so Number and Pitch are not used
                    // here. With Offset 0x40 the struct is read from header + 64.
                    CSWrapper.BKEEdtAlmDef.ChxBKEAlarmProcTbl alarmTable = (CSWrapper.BKEEdtAlmDef.ChxBKEAlarmProcTbl)Marshal.PtrToStructure(new IntPtr(fileHeader.ToInt64() + edtContents.Offset), typeof(CSWrapper.BKEEdtAlmDef.ChxBKEAlarmProcTbl));
                    for (int arrayProcIndex = 0; arrayProcIndex < alarmLevelMaxNumber; arrayProcIndex++)
                    {
                        ChxBKEAlmProcTbl alarmProc = new ChxBKEAlmProcTbl();
                        alarmProc.AlmBaseUnit = new ChxBKEAlmBaseUnit[totalStatusBitCount];
                        CSWrapper.BKEEdtAlmDef.ChxBKEAlmProcTbl eachAlarmTable = alarmTable.ArrayProc[arrayProcIndex];
                        for (int almBaseUnitIndex = 0; almBaseUnitIndex < totalStatusBitCount; almBaseUnitIndex++)
                        {
                            // Each unit is copied field by field into the service type, because
                            // the wrapper struct cannot outlive the mapping.
                            CSWrapper.BKEEdtAlmDef.ChxBKEAlmBaseUnit baseUnit = eachAlarmTable.AlmBaseUnit[almBaseUnitIndex];

                            ChxBKEAlmBaseUnit eachBaseUnit = new ChxBKEAlmBaseUnit();
                            eachBaseUnit.Color = baseUnit.Color;
                            eachBaseUnit.Priority = baseUnit.Priority;
                            eachBaseUnit.DefColor = baseUnit.DefColor;

                            // Reserved is always a new two-byte array filled from the first two
                            // source bytes.
                            eachBaseUnit.Reserved = new byte[2];
                            for (int index = 0; index < 2; index++)
                            {
                                eachBaseUnit.Reserved[index] = baseUnit.Reserved[index];
                            }

                            alarmProc.AlmBaseUnit[almBaseUnitIndex] = eachBaseUnit;
                        }

                        alarmProcTbl.ArrayProc[arrayProcIndex] = alarmProc;
                    }

                    returnResult.AlarmProcTbl = alarmProcTbl;
                }
            }
            finally
            {
                // Runs on every path, including an exception thrown while marshalling. After Close
                // the header pointer must not be read, so all data has to be copied by this point.
                fileMap.Close();
                fileMap = null;
            }

            return returnResult;
        }

        /// <summary>
        /// Get the data of user information from the specified file.
        /// </summary>
        /// <param name="filePath">the file path.</param>
        /// <returns>the class obtained via proxy.OdtUserInfListResult in WCF</returns>
        public OdtUserInfListResult GetOdtUserInfList(string filePath)
        {
            // Same open-and-find flow as the alarm table, but the item holds a variable number of
            // user records.
            OdtUserInfListResult returnResult = new OdtUserInfListResult();

            IntPtr fileHeader = IntPtr.Zero;
            ChxBKEEdtContents edtContents = new ChxBKEEdtContents();
            string itemID = "USIF";
            CSWrapper.libbkeeda.ChxBKEEdaFileMap fileMap = new CSWrapper.libbkeeda.ChxBKEEdaFileMap();
            try
            {
                uint result = GetEdtContents(filePath, itemID, out fileHeader, ref fileMap, ref edtContents);
                if (result != (int)ChxBKEEdtErrCode.CHX_BKE_SUCCESS || fileHeader == IntPtr.Zero)
                {
                    returnResult.Result = result;

                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "GetEdtContents", returnResult.Result);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);

                    // The early return still passes through the finally block, which closes the
                    // map.
                    return returnResult;
                }
                // Records start at header + Offset and are Pitch bytes apart. For example, Offset
                // 0x100, Pitch 64 and Number 3 read records at header + 256, 320 and 384.
                UInt32 num = edtContents.Number;
                uint offset = edtContents.Offset;
                uint pitch = edtContents.Pitch;
                long intPtrAddr = fileHeader.ToInt64() + offset;
                
                // A Number of zero leaves OdtUserInfList empty, with Result unchanged.
                for (int i = 0; i < num; i++)
                {
                    CSWrapper.bkhis.ChxOdtUserInf userInfoItem = (CSWrapper.bkhis.ChxOdtUserInf)Marshal.PtrToStructure(new IntPtr(intPtrAddr), typeof(CSWrapper.bkhis.ChxOdtUserInf));
                    ChxOdtUserInf oduserinf = new ChxOdtUserInf();
                    
                    oduserinf.LoginName = userInfoItem.LoginName;

                    oduserinf.Initials = userInfoItem.Initials;

                    oduserinf.LogoutTime = userInfoItem.LogoutTime;

                    // AccessID and Aux3E get fresh two-byte arrays, so the result does not share
                    // the marshalled struct's arrays.
                    oduserinf.AccessID = new byte[2];
                    for (int j = 0; j < 2; j++)
                    {
                        oduserinf.AccessID[j] = userInfoItem.AccessID[j];
                    }
                    
                    oduserinf.UserOutPasswd = userInfoItem.UserOutPasswd;
                    
                    oduserinf.LogoutMode = userInfoItem.LogoutMode;
                    
                    oduserinf.UserNo = userInfoItem.UserNo;

                    oduserinf.UserGrpNo = userInfoItem.UserGrpNo;

                    oduserinf.UserOK = userInfoItem.UserOK;

                    oduserinf.ResetPassword = userInfoItem.ResetPassword;

                    oduserinf.Aux3E = new byte[2];
                    for (int j = 0; j < 2; j++)
                    {
                        oduserinf.Aux3E[j] = userInfoItem.Aux3E[j];
                    }
                    returnResult.OdtUserInfList.Add(oduserinf);
                    // Advancing by the file's Pitch, not by the managed struct size, keeps the
                    // stride matching the on-disk layout.
                    intPtrAddr += pitch;
                } 
            }
            finally
            {
                fileMap.Close();
                fileMap = null;
            }

            return returnResult;
        }

        /// <summary>
        /// Get the data of system status setting from the specified file.
        /// </summary>
        /// <param name="filePath">the file path.</param>
        /// <returns>the class obtained via proxy.StatusLabelListResult in WCF</returns>
        public StatusLabelListResult GetSysStsLabelList(string filePath)
        {
            // Reads all seven system-status item IDs into one combined StatusList.
            return ReadStsLabelList(filePath, sysStsLabelItemIDs);
        }

        /// <summary>
        /// Get the data of system status setting of the alarm status from the specified file.
        /// </summary>
        /// <param name="filePath">the file path.</param>
        /// <returns>the class obtained via proxy.StatusLabelListResult in WCF</returns>
        public StatusLabelListResult GetAlmStsLabelList(string filePath)
        {
            // Same reader with a one-ID list, so only that item's tables are returned. The
            // block-status method below works the same way.
            return ReadStsLabelList(filePath, almStsLabelItemIDs);
        }

        /// <summary>
        /// Get the data of system status setting of the block status from the specified file.
        /// </summary>
        /// <param name="filePath">the file path.</param>
        /// <returns>the class obtained via proxy.StatusLabelListResult in WCF</returns>
        public StatusLabelListResult GetBlkStsLabelList(string filePath)
        {
            return ReadStsLabelList(filePath, blkStsLabelItemIDs);
        }

        /// <summary>
        /// Get edt contents.
        /// </summary>
        /// <param name="filePath">the FCS reference path.</param>
        /// <param name="itemID">the FCS Itemid.</param>
        /// <param name="fileHeader">the file header.</param>
        /// <param name="fileMap">the Ifileaccessor function.</param>
        /// <param name="edtContents">the edtContents.</param>
        /// <returns>the function return result.</returns>
        private uint GetEdtContents(string filePath, string itemID, out IntPtr fileHeader, ref CSWrapper.libbkeeda.ChxBKEEdaFileMap fileMap, ref ChxBKEEdtContents edtContents)
        {
            // Opens the map read-only, and fileHeader receives the mapped base address through the
            // out parameter.
            uint retVal = fileMap.Open(filePath, ChxWrapperConstants.CHX_BKE_EDA_FILE_READ, out fileHeader);

            // On open failure the find step is skipped and edtContents is left as the caller
            // passed it.
            if (retVal != (int)ChxBKEEdaErrCode.CHX_BKE_SUCCESS)
            {
                string messageOpen = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "fileMap.Open", filePath, retVal);
                LoggingManager.Instance.LogMessage(messageOpen, MessageLevel.Error);
            }
            else
            {
                IntPtr contents = IntPtr.Zero;
                // contents points to the item's descriptor, which carries Number, Offset and
                // Pitch.
                retVal = NativeMethods.BKEEdaEdtFindContents(fileHeader, itemID, out contents);

                if (retVal != (int)ChxBKEEdaErrCode.CHX_BKE_SUCCESS)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "BKEEdaEdtFindContents", itemID, retVal);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                }
                else
                {
                    // The descriptor is copied by value into the caller's ref struct, so later use
                    // does not depend on this pointer.
                    edtContents = (ChxBKEEdtContents)Marshal.PtrToStructure(contents, typeof(ChxBKEEdtContents));
                }
            }
            // Returns either the open code or the find code; only the log line tells which step
            // produced it.
            return retVal;
        }

        /// <summary>
        /// Read data of system status setting from file.
        /// </summary>
        /// <param name="filePath">the file path.</param>
        /// <param name="labelItemIDs">The list of item ID in system status setting.</param>
        /// <returns>The class obtained via statuslabel. Collected and distributed. </returns>
        private StatusLabelListResult ReadStsLabelList(string filePath, List<string> labelItemIDs)
        {
            // One map stays open while several item IDs are read, so Open is called here directly
            // instead of through GetEdtContents.
            StatusLabelListResult statuslabel = new StatusLabelListResult();
            IntPtr fileHeader = IntPtr.Zero;
            CSWrapper.libbkeeda.ChxBKEEdaFileMap fileMap = new CSWrapper.libbkeeda.ChxBKEEdaFileMap();
            try
            {
                UInt32 retVal = fileMap.Open(filePath, ChxWrapperConstants.CHX_BKE_EDA_FILE_READ, out fileHeader);
                
                if (retVal != (int)ChxBKEEdaErrCode.CHX_BKE_SUCCESS)
                {
                    statuslabel.Result = retVal;

                    string messageOpen = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "fileMap.Open", filePath, retVal);
                    LoggingManager.Instance.LogMessage(messageOpen, MessageLevel.Error);

                    return statuslabel;
                }
                // edtContents is reused and overwritten for each item ID, and every item's tables
                // are appended to the same StatusList in list order.
                ChxBKEEdaErrCode result;
                ChxBKEEdtContents edtContents = new ChxBKEEdtContents();
                foreach (string itemID in labelItemIDs)
                {
                    // FindEdaContents already writes Result and logs on failure, so a failure here
                    // produces two log entries.
                    result = (ChxBKEEdaErrCode)FindEdaContents(itemID, ref fileHeader, ref edtContents, statuslabel);
                    if (result != ChxBKEEdaErrCode.CHX_BKE_SUCCESS)
                    {
                        statuslabel.Result = (uint)result;

                        string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "FindEdaContents", (uint)result);
                        LoggingManager.Instance.LogMessage(message, MessageLevel.Error);

                        // Stops at the first failed item, and tables added for earlier IDs stay in
                        // the list. If "ALST" failed in the seven-ID list, the entries from the
                        // three IDs before it would remain.
                        break;
                    }
                }
            }
            finally
            {
                // Closes the map after the open failure, after the loop, or after an exception.
                fileMap.Close();
                fileMap = null;
            }

            return statuslabel;
        }

        /// <summary>
        /// Find edt contents.
        /// </summary>
        /// <param name="itemID">the FCS Itemid.</param>
        /// <param name="fileHeader">the file header.</param>
        /// <param name="edtContents">the edtContents.</param>
        /// <param name="result">The class used to store return information.</param>
        /// <returns>the function return result.</returns>
        private uint FindEdaContents(string itemID, ref IntPtr fileHeader, ref ChxBKEEdtContents edtContents, StatusLabelListResult result)
        {
            // Appends every table of one item to result.StatusList and returns the native code.
            IntPtr contents = IntPtr.Zero;
            UInt32 retVal = NativeMethods.BKEEdaEdtFindContents(fileHeader, itemID, out contents);
            if (retVal != (int)ChxBKEEdaErrCode.CHX_BKE_SUCCESS)
            {
                result.Result = retVal;

                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "BKEEdaEdtFindContents", itemID, retVal);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                
                return retVal;
            }
            edtContents = (ChxBKEEdtContents)Marshal.PtrToStructure(contents, typeof(ChxBKEEdtContents));

            UInt32 num = edtContents.Number;
            uint offset = edtContents.Offset;
            uint pitch = edtContents.Pitch;
            
            // Each table is read at header + Offset + i × Pitch, the same stride rule used for
            // user records.
            long intPtrAddr = fileHeader.ToInt64() + offset;
            for (int i = 0; i < num; i++)
            {
                CSWrapper.ChxBKEStsNameEDFTbl tableInfo = (CSWrapper.ChxBKEStsNameEDFTbl)Marshal.PtrToStructure(new IntPtr(intPtrAddr), typeof(CSWrapper.ChxBKEStsNameEDFTbl));
                WrapperServiceInterface.libbkeeda.ChxBKEStsNameEDFTbl statusTable = new WrapperServiceInterface.libbkeeda.ChxBKEStsNameEDFTbl();

                statusTable.StsTblName = tableInfo.StsTblName;
                statusTable.Digit = tableInfo.Digit;
                statusTable.Table = tableInfo.Table;

                // The loop lengths come from the marshalled struct's fixed arrays. The target
                // lists are appended to and not cleared.
                for (int index = 0; index < tableInfo.Dummy.Length; index++)
                {
                    statusTable.Dummy.Add(tableInfo.Dummy[index]);
                }

                for (int index = 0; index < tableInfo.StsStringList.Length; index++)
                {
                    // Only the StsString field of each entry is carried over.
                    statusTable.StsStringList.Add(tableInfo.StsStringList[index].StsString);
                }

                result.StatusList.Add(statusTable);
                
                intPtrAddr += pitch;
            } 
            // The find call succeeded at this point, so the success code is returned.
            return retVal;
        }
    }
}
