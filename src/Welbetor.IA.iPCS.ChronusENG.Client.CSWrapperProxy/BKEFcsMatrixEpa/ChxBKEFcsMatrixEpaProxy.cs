/*
 * Looks up matrix block state and state-change table numbers, from FCS design information or from
 * project information, through one native matrix accessor held in a field. Initialize must run
 * first: it creates the accessor if absent and initializes it with a project and station. Both
 * lookups then use that same instance, and they report a fixed error code when it is missing.
 * UnInitialize and Dispose release the accessor and clear the field, after which Initialize
 * creates a fresh one. As a WCF single instance, the accessor and its initialized project and
 * station are shared by all callers.
 */
using System;
using System.ServiceModel;
using WrapperServiceInterface_BKEFcsMatrixEpa = Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEFcsMatrixEpa;
using CsWrapper_BKEFcsMatrixEpa = Welbetor.IA.iPCS.ChronusENG.CSWrapper.BKEFcsMatrixEpa;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using System.Globalization;
using System.Reflection;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKEFcsMatrixEpa
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEFcsMatrixEpaProxy : WrapperServiceInterface_BKEFcsMatrixEpa.IChxBKEFcsMatrixEpa, IDisposable
    {
        /// <summary>
        /// CENTUM CS ChxBKEFcsMatrixEpaのインスタンス
        /// </summary>
        private CsWrapper_BKEFcsMatrixEpa.ChxBKEFcsMatrixEpa chxBKEFcsMatrixEpa = null;

        /// <summary>
        /// <para>CENTUM CS ChxBKEFcsMatrixEpaのインスタンス生成を行います</para>
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <param name="vpStationName">ステーション名</param>
        /// <returns>0:正常終了、0以外:異常終了</returns>
        public uint Initialize(string vpProjectName, string vpStationName)
        {
            //インスタンス生成
            if(null == this.chxBKEFcsMatrixEpa)
            {
                // A second Initialize reuses the existing accessor and reinitializes it with the
                // new project and station rather than replacing it.
                this.chxBKEFcsMatrixEpa = new CsWrapper_BKEFcsMatrixEpa.ChxBKEFcsMatrixEpa();
            }
            //インスタンス呼び出し
            uint lResult = this.chxBKEFcsMatrixEpa.Initialize(vpProjectName, vpStationName);
            // A nonzero result is logged and returned, but the accessor stays in the field, so
            // later lookups are not stopped by the null check.
            if (lResult != 0)
            {
                String strLog = String.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                                              this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                                              "chxBKEFcsMatrixEpa.Initialize",
                                                                              vpProjectName + ", " + vpStationName,
                                                                              lResult);
                LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);
            }
            return lResult;
        }

        /// <summary>
        /// <para>FCS設計情報ファイルのマトリックス演算ブロック状態変化定義テーブル番号を取得</para>
        /// </summary>
        /// <param name="maxtrixName">マトリックス名称</param>
        /// <returns>チェック結果</returns>
        public WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfoResult GetTableNumberByMatrixFromFCS(string maxtrixName)
        {
            WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfoResult matrixInfoResult = new WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfoResult();
            if (null != this.chxBKEFcsMatrixEpa)
            {
                // The table numbers start at 0 and are copied into a MatrixEpaInfo only when the
                // native call returns 0. On a nonzero code, MatrixEpaInfo is not set here.
                UInt16 blkStsTbl = 0;
                UInt16 stsChgTbl = 0;
                // The native return code becomes Result directly, so callers should test Result
                // for 0 before reading MatrixEpaInfo.
                matrixInfoResult.Result = this.chxBKEFcsMatrixEpa.GetTableNumberByMatrixFromFCS(maxtrixName, out blkStsTbl, out stsChgTbl);
                if(0 == matrixInfoResult.Result)
                {
                    //結果をデータ集合に格納
                    WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfo matrixepaInfo = new WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfo();
                    matrixepaInfo.BlkStsTbl = blkStsTbl;
                    matrixepaInfo.StsChgTbl = stsChgTbl;
                    matrixInfoResult.MatrixEpaInfo = matrixepaInfo;
                }
                else
                {
                    // The failure log names the native method and the matrix name, with the code
                    // as the last argument.
                    string strLog = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                        this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                        "chxBKEFcsMatrixEpa.GetTableNumberByMatrixFromFCS", maxtrixName, matrixInfoResult.Result);
                    LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);
                }
            }
            else
            {
                // Without an accessor the lookup is not attempted. Result gets this fixed code,
                // and the log line appends a not-initialized note to it.
                matrixInfoResult.Result = 0x20000117;
                string strLog = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                                                this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                                                "chxBKEFcsMatrixEpa.GetTableNumberByMatrixFromFCS",
                                                                                maxtrixName,
                                                                                matrixInfoResult.Result + ", ChxBKEFcsMatrixEpa is not initialized.");
                LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);

            }
            return matrixInfoResult;
        }

        /// <summary>
        /// <para>PJT情報ファイルのマトリックス演算ブロック状態変化定義テーブル番号を取得</para>
        /// </summary>
        /// <param name="maxtrixName">マトリックス名称</param>
        /// <returns>チェック結果</returns>
        public WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfoResult GetTableNumberByMatrixFromPJT(string maxtrixName)
        {
            WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfoResult matrixInfoResult = new WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfoResult();
            if (null != this.chxBKEFcsMatrixEpa)
            {
                UInt16 blkStsTbl = 0;
                UInt16 stsChgTbl = 0;
                // Same flow as the FCS lookup, but this native call reads the project information
                // instead of the FCS design information.
                matrixInfoResult.Result = this.chxBKEFcsMatrixEpa.GetTableNumberByMatrixFromPJT(maxtrixName, out blkStsTbl, out stsChgTbl);
                if (0 == matrixInfoResult.Result)
                {
                    //結果をデータ集合に格納
                    WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfo matrixepaInfo = new WrapperServiceInterface_BKEFcsMatrixEpa.MatrixEpaInfo();
                    matrixepaInfo.BlkStsTbl = blkStsTbl;
                    matrixepaInfo.StsChgTbl = stsChgTbl;
                    matrixInfoResult.MatrixEpaInfo = matrixepaInfo;
                }
                else
                {
                    string strLog = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                  this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                  "chxBKEFcsMatrixEpa.GetTableNumberByMatrixFromPJT", maxtrixName, matrixInfoResult.Result);
                    LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);

                }
            }
            else
            {
                // Same fixed code as the FCS lookup, so callers handle a missing Initialize the
                // same way for both sources.
                matrixInfoResult.Result = 0x20000117;
                string strLog = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                                                this.GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                                                "chxBKEFcsMatrixEpa.GetTableNumberByMatrixFromPJT",
                                                                                maxtrixName,
                                                                                matrixInfoResult.Result + ", ChxBKEFcsMatrixEpa is not initialized.");
                LoggingManager.Instance.LogMessage(strLog, MessageLevel.Error);
            }
            return matrixInfoResult;
        }

        /// <summary>
        /// <para>CENTUM CS ChxBKEFcsMatrixEpaのインスタンス破棄を行います</para>
        /// </summary>
        public void UnInitialize()
        {
            // Unlike Dispose, this does not suppress finalization. It only releases the accessor,
            // so the proxy can be initialized again afterwards.
            this.Dispose(true);
        }

        /// <summary>
        /// <para>CENTUM CS ChxBKEFcsMatrixEpa使用リソースの解放を行います</para>
        /// </summary>
        public void Dispose()
        {
            // A second call finds the field already null and does nothing.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// <para>CENTUM CS ChxBKEFcsMatrixEpa使用リソースの解放を行います</para>
        /// </summary>
        /// <param name="disposing">Dispose中|Finalize中</param>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released; this class has no finalizer that calls it
            // that way.
            if (disposing)
            {
                if (this.chxBKEFcsMatrixEpa != null)
                {
                    // The field is cleared after disposal, so lookups return the not-initialized
                    // code instead of reaching a disposed accessor.
                    this.chxBKEFcsMatrixEpa.Dispose();
                    this.chxBKEFcsMatrixEpa = null;
                }
            }
        }
    }
}
