/*
 * Returns the names of instrument drawings that can be assigned to a station of a project, as
 * produced by the native drawing utility. The native CreateInstList fills the list passed to it,
 * and the utility is created and disposed on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtCtlDrw;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.BKEEdtCtlDrw;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using System.Globalization;
using System.Reflection;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKEEdtCtlDrw
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEDrwUtilProxy : IChxBKEDrwUtil
    {
        #region IChxBKEDrwUtil メンバ
        /// <summary>
        /// CENTUM CS ChxBKEDrwUtil.CreateInstListメソッド代理処理
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <param name="vpStationName">ステーション名</param>
        /// <returns>アサイン対象計装図名の一覧</returns>
        public List<string> GetInstrumentList(string vpProjectName, string vpStationName)
        {
            List<string> drawingList = new List<string>();

            using (ChxBKEDrwUtil func = new ChxBKEDrwUtil())
            {
                // The list is returned even when CreateInstList reports a nonzero code. Callers
                // receive it in whatever state the native call left it, and the code itself is
                // only logged, not returned.
                uint lResult = func.CreateInstList(vpProjectName, vpStationName, drawingList);
                if ( 0 != lResult )
                {
                    String strLog = String.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                                              this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                                              "chxBKEDrwUtil.CreateInstList",
                                                                              vpProjectName + ", " + vpStationName + ", "+ drawingList,
                                                                              lResult);
                    LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);
                }
            }
            // The utility has already been disposed at this point, but the list belongs to this
            // method and outlives it.
            return drawingList;
        }
        #endregion
    }
}
