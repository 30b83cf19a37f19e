/*
 * Provides service operations that read engineering units, switch labels and user groups from an
 * FCS reference database. Each method opens its own native accessor with the caller's exclusive
 * and read-only flags and reads one list into a wrapper list. On success it copies the fields into
 * service types, and it always ends with DbClose and Dispose. Result holds the open code if
 * opening failed, otherwise the list-read code; entries are added only when that read succeeded.
 * No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using System.Reflection;
using System.Globalization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda
{
    /// <summary>
    /// This class provides access to the FCS data
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEEdaRefComProxy : IChxBKEEdaRefCom
    {
        /// <summary>
        /// Gets a list of Engineering Unit data.
        /// Refer to /CHRONUS/ENG/Source/CommonFunc/bkeeda/ChxBKEEdaRefCom.cpp
        /// </summary>
        /// <param name="fcsReferencePath">the FCS Reference file path.</param>
        /// <param name="isExclusive">File open mode(true:exclusive)</param>
        /// <param name="isReadOnly">File open mode(true:ReadOnly).Valid only if isExclusive is true.</param>
        /// <returns>the class obtained via proxy.EngUnitListResult in wcf.</returns>
        public EngUnitListResult GetEngUnitList(string fcsReferencePath, bool isExclusive, bool isReadOnly)
        {
            // EngUnitList is filled only on full success; after any failure it holds whatever the
            // result type is constructed with.
            EngUnitListResult result = new EngUnitListResult();

            //Open file
            CSWrapper.libbkeeda.ChxBKEEdaRefCom accessor = new CSWrapper.libbkeeda.ChxBKEEdaRefCom();
            // Assignment inside the condition, so Result already holds the open code when the
            // comparison runs. isReadOnly matters only when isExclusive is true.
            if ((result.Result = accessor.DbOpen(fcsReferencePath, isExclusive, isReadOnly)) != (int)CSWrapper.libbkeeda.ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS)
            {
                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "accessor.DbOpen", fcsReferencePath, result.Result);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
            }
            else
            {
                List<CSWrapper.libbkeeda.ChxBKEUnitTbl> unitList = new List<CSWrapper.libbkeeda.ChxBKEUnitTbl>();
                // Overwrites the open code with the list-read code, so a failure here is reported
                // in place of the open result.
                result.Result = accessor.GetEngUnitList(unitList);
                
                if (result.Result == (int)CSWrapper.libbkeeda.ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS)
                {
                    foreach (CSWrapper.libbkeeda.ChxBKEUnitTbl engUnitInfo in unitList)
                    {
                        ChxBKEUnitTbl unitInfo = new ChxBKEUnitTbl();
                        // Wrapper UnitID maps to service UnitId; only these two fields are carried
                        // over.
                        unitInfo.UnitId = engUnitInfo.UnitID;
                        unitInfo.Unit = engUnitInfo.Unit;
                        result.EngUnitList.Add(unitInfo);
                    }
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "accessor.GetEngUnitList", result.Result);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                }
            }

            //Close File
            accessor.DbClose();
            // DbClose and Dispose run on every non-exception path, including after a failed
            // DbOpen.
            accessor.Dispose();
            accessor = null;

            return result;
        }

        /// <summary>
        /// Gets a list of switching label data.
        /// Refer to /CHRONUS/ENG/Source/CommonFunc/bkeeda/ChxBKEEdaRefCom.cpp
        /// </summary>
        /// <param name="fcsReferencePath">the FCS Reference file path.</param>
        /// <param name="isExclusive">File open mode(true:exclusive)</param>
        /// <param name="isReadOnly">File open mode(true:ReadOnly).Valid only if isExclusive is true.</param>
        /// <returns>the WCF class.</returns>
        public SwitchLabelListResult GetSwitchLabelList(string fcsReferencePath, bool isExclusive, bool isReadOnly)
        {
            SwitchLabelListResult result = new SwitchLabelListResult();

            //Open file
            CSWrapper.libbkeeda.ChxBKEEdaRefCom accessor = new CSWrapper.libbkeeda.ChxBKEEdaRefCom();
            // Same open step and Result handling as the engineering-unit read.
            if ((result.Result = accessor.DbOpen(fcsReferencePath, isExclusive, isReadOnly)) != (int)CSWrapper.libbkeeda.ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS)
            {
                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "accessor.DbOpen", fcsReferencePath, result.Result);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
            }
            else
            {
                List<CSWrapper.libbkeeda.ChxBKELabelTbl> labelList = new List<CSWrapper.libbkeeda.ChxBKELabelTbl>();
                result.Result = accessor.GetSwitchLabelList(labelList);
                if (result.Result == (int)CSWrapper.libbkeeda.ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS)
                {
                    foreach (CSWrapper.libbkeeda.ChxBKELabelTbl labelInfo in labelList)
                    {
                        ChxBKELabelTbl switchLabelInfo = new ChxBKELabelTbl();
                        // All four label texts are copied along with the ID, one entry per wrapper
                        // row in source order.
                        switchLabelInfo.LabelId = labelInfo.LabelID;
                        switchLabelInfo.Label1 = labelInfo.Label1;
                        switchLabelInfo.Label2 = labelInfo.Label2;
                        switchLabelInfo.Label3 = labelInfo.Label3;
                        switchLabelInfo.Label4 = labelInfo.Label4;
                        result.LabelList.Add(switchLabelInfo);
                    }
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "accessor.GetSwitchLabelList", result.Result);
                    LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
                }
            }
            
            //Close File
            accessor.DbClose();
            // The accessor is released after both the success and the failure path.
            accessor.Dispose();
            accessor = null;

            return result;
        }

        /// <summary>
        /// Gets a list of login user group data.
        /// Refer to /CHRONUS/ENG/Source/CommonFunc/bkeeda/ChxBKEEdaRefCom.cpp
        /// </summary>
        /// <param name="fcsReferencePath">the FCS Reference file path.</param>
        /// <param name="isExclusive">File open mode(true:exclusive)</param>
        /// <param name="isReadOnly">File open mode(true:ReadOnly).Valid only if isExclusive is true.</param>
        /// <returns>the class obtained via proxy.UserGroupListResult in wcf.</returns>
        public UserGroupListResult GetUserGroupTblList(string fcsReferencePath, bool isExclusive, bool isReadOnly)
        {
            UserGroupListResult result = new UserGroupListResult();

            //Open file
            CSWrapper.libbkeeda.ChxBKEEdaRefCom accessor = new CSWrapper.libbkeeda.ChxBKEEdaRefCom();
            // Same open step; a failed open leaves UserGroupList empty of added entries.
            if ((result.Result = accessor.DbOpen(fcsReferencePath, isExclusive, isReadOnly)) != (int)CSWrapper.libbkeeda.ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS)
            {
                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + "." + MethodInfo.GetCurrentMethod().ToString(), "accessor.DbOpen", fcsReferencePath, result.Result);
                LoggingManager.Instance.LogMessage(message, MessageLevel.Error);
            }
            else
            {
                List<CSWrapper.libbkeeda.ChxBKEUserGroupTbl> userGroupList = new List<CSWrapper.libbkeeda.ChxBKEUserGroupTbl>();
                result.Result = accessor.GetUserGroupTblList(userGroupList);

                // Unlike the other two methods, a failed list read here is reported only through
                // Result, with no log entry.
                if (result.Result == (int)CSWrapper.libbkeeda.ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS)
                {
                    foreach (CSWrapper.libbkeeda.ChxBKEUserGroupTbl eachUserGroupTbl in userGroupList)
                    {
                        ChxBKEUserGroupTbl userGroupTbl = new ChxBKEUserGroupTbl();
                        userGroupTbl.UserGroupID = eachUserGroupTbl.UserGroupID;
                        userGroupTbl.UserGroupName = eachUserGroupTbl.UserGroupName;
                        result.UserGroupList.Add(userGroupTbl);
                    }
                }
            }

            //Close File
            accessor.DbClose();
            // Close and release happen whatever the open and read outcome was.
            accessor.Dispose();
            accessor = null;

            return result;
        }
    }
}
