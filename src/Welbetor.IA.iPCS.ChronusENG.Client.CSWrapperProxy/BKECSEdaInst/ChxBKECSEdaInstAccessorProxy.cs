/*
 * Returns instrument data item definitions and alarm status counts for a project's FCS by driving
 * the native EDA instrument wrapper. Each method creates its own wrapper and calls ReadFile with
 * the project and FCS names first. Only when ReadFile returns zero does it query the loaded data.
 * The wrapper is disposed before returning, so no state is kept between calls, and nonzero native
 * codes are logged as errors through the shared logging manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Globalization;
using System.Reflection;

using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKECSEdaInst;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using CSWrapper = Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKECSEdaInst
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKECSEdaInstAccessorProxy : IChxBKECSEdaInstAccessor
    {

        /// <summary>
        /// 各計装種類のデータ項目を取得する
        /// </summary>
        /// <param name="strProjectName">介在プロジェクト名</param>
        /// <param name="strFcsName">FCS名</param>
        /// <param name="strInstType">計装種類名（CENTUM CS 3000標準計器のみ）</param>
        /// <param name="isCENTUMMode">V15SP対応</param>
        /// <returns>計装情報のデータ項目リスト</returns>
        public DataItemInfoResult GetDataItems(string strProjectName, string strFcsName, string strInstType, bool isCENTUMMode)
        {
            DataItemInfoResult result = new DataItemInfoResult();
            using (CSWrapper.CBKECSEdaInstWrapper function = new CSWrapper.CBKECSEdaInstWrapper())
            {
                // SetUseInst0015sp is called only for true; with false the wrapper keeps whatever
                // mode it starts in.
                if (isCENTUMMode)
                {
                    function.SetUseInst0015sp(isCENTUMMode);
                }

                // ReadFile must succeed before GetDataItems can be queried. Its nonzero code is
                // copied into Result, and the data item list is left as the result object created
                // it.
                var funcret = function.ReadFile(strProjectName, strFcsName);
                if (0 != funcret)
                {
                    result.Result = funcret;
                    string strLog = String.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper,
                                                 this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                 "csedaInstWrapper.ReadFile",
                                                 funcret);
                    LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);
                }
                else
                {
                    List<CSWrapper.DataItemInfo> wrappers = new List<CSWrapper.DataItemInfo>();
                    // The native wrapper fills the list through the out parameter, which replaces
                    // the list created just above.
                    var funcret2 = function.GetDataItems(strInstType, out wrappers);
                    if (0 == funcret2)
                    {
                        // Each native item is copied field by field into the contract type,
                        // keeping the native order. Result is not assigned on this success path.
                        foreach (var wrapper in wrappers)
                        {
                            var info = new DataItemInfo();
                            info.Array1 = wrapper.Array1;
                            info.Array2 = wrapper.Array2;
                            info.CheckMethods = wrapper.CheckMethods;
                            info.DataItemName = wrapper.DataItemName;
                            info.DataSize = wrapper.DataSize;
                            info.DataType = wrapper.DataType;
                            info.TableNo = wrapper.TableNo;

                            result.DataItemList.Add(info);
                        }
                    }
                    else
                    {
                        // A query failure reports the GetDataItems code, and the log line carries
                        // the instrument type name as its parameter.
                        result.Result = funcret2;
                        string strLog = String.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                     this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                     "csedaInstWrapper.GetDataItems", strInstType,
                                                     funcret2);
                        LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// アラームステータス数を返却する
        /// </summary>
        /// <param name="strProjectName">介在プロジェクト名</param>
        /// <param name="strFcsName">FCS名</param>
        /// <param name="strInstType">計装種類名（CENTUM CS 3000標準計器のみ）</param>
        /// <returns>アラームステータス数</returns>
        public int GetAlarmStatusNumber(string strProjectName, string strFcsName, string strInstType)
        {
            using (CSWrapper.CBKECSEdaInstWrapper function = new CSWrapper.CBKECSEdaInstWrapper())
            {
                var funcret = function.ReadFile(strProjectName, strFcsName);
                // On a ReadFile failure the error is logged with the project name as the
                // parameter. The method then leaves the using block and returns 0 from its end.
                if (0 != funcret)
                {
                    string strLog = String.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                "csedaInstWrapper.ReadFile", strProjectName,
                                                funcret);
                    LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);
                }
                else
                {
                    // Returning from inside the using block still disposes the wrapper, after
                    // GetAlarmStatusNumber has produced its value.
                    return function.GetAlarmStatusNumber(strInstType);
                }
            }
            return 0;
        }
    }
}
