/*
 * Runs manual and automatic drawing assignment and EDF file creation through the native control
 * drawing accessor, and keeps the outcome of the latest call for later queries. Each operation
 * creates and disposes its own native accessor and stores that accessor's last error text in
 * lastError. Exceptions are caught, logged, and their message is stored in lastError instead.
 * Because the service is a WCF single instance, the stored error, drawing number and APM GUID are
 * shared by all callers, and GetLastError and GetAssignResult report whichever operation ran last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtCtlDrw;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using CSWrapper = Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKEEdtCtlDrw
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEEdtCtlDrwAccessorProxy :IChxBKEEdtCtlDrwAccessor, IDisposable
    {
        /// <summary>
        /// Filled through the native accessor's GetAssignResult inside ManaualAssign and read back
        /// by the parameterless GetAssignResult; it starts empty.
        /// </summary>
        private string lastSuccessApmGuid;
        private string lastSuccessDRNumber;
        /// <summary>
        /// Text of the latest error. Each operation overwrites it, either with the native
        /// accessor's text or with a caught exception's message.
        /// </summary>
        private string lastError;

        public ChxBKEEdtCtlDrwAccessorProxy()
        {
            this.lastSuccessApmGuid = string.Empty;
            this.lastSuccessDRNumber = string.Empty;
            this.lastError = string.Empty;
        }

        ///<summary>
        /// DJ接続装置のアサイン処理を行う
        ///</summary>
        /// <param name="strPjtName">プロジェクト名</param>
        /// <param name="strPjtGuid">プロジェクトGUID</param>
        /// <param name="strFcsName">装置名称</param>
        /// <param name="strChxPath">ChxPath</param>
        /// <param name="detailList">アサイン詳細リスト</param>
        /// <returns>処理結果</returns>
        public virtual AssignDetail ManaualAssign(
            string strPjtName, string strPjtGuid,
            string strFcsName, string strChxPath,
            List<string> detailList)
        {
            bool ret = false;
            string apmComNames = string.Empty;
            try
            {
                using (CSWrapper.BKEEdtCtlDrw.IChxBKEEdtCtlDrwAccessor cSFunction = new CSWrapper.BKEEdtCtlDrw.ChxBKEEdtCtlDrwAccessor())
                {
                    //処理
                    ret = cSFunction.ManaualAssign(strPjtName, strPjtGuid, strFcsName, strChxPath, detailList, out apmComNames);
                    // The error text is fetched right after the call and before disposal, so it
                    // reflects this assignment and replaces any earlier error.
                    cSFunction.GetLastError(out lastError);
                    // The drawing number and APM GUID fields are refreshed only when the
                    // assignment returns false. After a true result they keep the values from an
                    // earlier call.
                    if (false == ret)
                    {
                        // A failure while reading the assignment result is logged but not
                        // rethrown, so it changes neither ret nor lastError.
                        try
                        {
                            cSFunction.GetAssignResult(out this.lastSuccessDRNumber, out this.lastSuccessApmGuid);
                        }
                        catch (Exception err)
                        {
                            LoggingManager.Instance.LogMessage(err.Message, MessageLevel.Error);
                            LoggingManager.Instance.LogMessage(err.StackTrace, MessageLevel.Debug);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reaching here leaves ret at its last value, which is false if the native call
                // itself threw, and apmComNames as set so far.
                this.lastError = ex.Message;
                //Exception
                LoggingManager.Instance.LogMessage(ex.Message, MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.StackTrace, MessageLevel.Debug);
            }

            return new AssignDetail { Result = ret, ApmComMsg = apmComNames };
        }

        /// <summary>
        /// DJ接続装置のアサイン処理を行う
        /// </summary>
        /// <param name="strPjtName">プロジェクト名</param>
        /// <param name="strFcsName">装置名称</param>
        /// <param name="strChxPath">ChxPath</param>
        /// <param name="drawingList">配置したいDrawingリスト</param>
        /// <param name="appGuidList">配置したいアプリケーションリスト</param>
        /// <returns>処理結果</returns>
        public virtual AssignDetail AutoAssign(
            string strPjtName, string strPjtGuid,
            string strFcsName, string strChxPath,
            List<string> drawingList,
            List<string> appGuidList)
        {
            bool ret = false;
            string apmComNames = string.Empty;
            string info = string.Empty;
            try
            {
                using (CSWrapper.BKEEdtCtlDrw.IChxBKEEdtCtlDrwAccessor cSFunction = new CSWrapper.BKEEdtCtlDrw.ChxBKEEdtCtlDrwAccessor())
                {
                    //処理
                    ret = cSFunction.AutoAssign(strPjtName, strPjtGuid, strFcsName, strChxPath, drawingList, appGuidList, out info, out apmComNames);
                    // Unlike ManaualAssign, the automatic path does not touch the stored drawing
                    // number and APM GUID. It does return the native info text alongside the APM
                    // message.
                    cSFunction.GetLastError(out lastError);
                }
            }
            catch (Exception ex)
            {
                this.lastError = ex.Message;
                //Exception
                LoggingManager.Instance.LogMessage(ex.Message, MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.StackTrace, MessageLevel.Debug);
            }

            return new AssignDetail { Result = ret, ApmComMsg = apmComNames, Info = info };
        }

        public virtual AssignResult GetAssignResult()
        {
            var retAssignResult = new AssignResult();
            // Result is set to true unconditionally. The values are whatever ManaualAssign last
            // stored, or empty strings if it has stored none.
            retAssignResult.Result = true;
            retAssignResult.ApmGUID = lastSuccessApmGuid;
            retAssignResult.DrawingNum = lastSuccessDRNumber;
            return retAssignResult;

        }

        ///<summary>
        ///EDFファイルの作成
        ///</summary>
        ///<param name="strModuleFilePath">DSMファイルのパス</param>
        ///<param name="strOutputFolder">出力先フォルダーのパス</param>
        ///<param name="strModuleName">ファイル名</param>
        ///<param name="strWorkPath">CHXからワークパス</param>
        ///<returns>処理判定</returns>
        public virtual bool MakeEdfFile(
            string strModuleFilePath,
            string strOutputFolder,
            string strModuleName,
            string strWorkPath)
        {
            bool ret = false;
            try
            {
                using (CSWrapper.BKEEdtCtlDrw.IChxBKEEdtCtlDrwAccessor cSFunction = new CSWrapper.BKEEdtCtlDrw.ChxBKEEdtCtlDrwAccessor())
                {
                    //処理
                    ret = cSFunction.MakeEdfFile(strModuleFilePath, strOutputFolder, strModuleName, strWorkPath);
                    // As in the assignment methods, the error text is taken from this accessor
                    // before the using block disposes it.
                    cSFunction.GetLastError(out lastError);
                }
            }
            catch (Exception ex)
            {
                this.lastError = ex.Message;
                //Exception
                LoggingManager.Instance.LogMessage(ex.Message, MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.StackTrace, MessageLevel.Debug);
            }

            return (ret);		    		
        }

        ///<summary>
        ///直前の処理のエラーを取得する
        ///</summary>
        ///<returns>直前の処理のエラー</returns>
        public virtual string GetLastError()
        {
            return (lastError);
        }

        #region IDisposable メンバ

        /// <summary>
        /// CENTUM CS Disposeメソッド代理処理
        /// </summary>
        public void Dispose()
        {
            // Dispose(bool) has nothing to release here, since every native accessor is already
            // disposed inside the method that created it.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
