/*
 * Exposes a legacy FCS database object through a single service instance. The legacy object is
 * created on the first Open, and any non-success result code from the legacy calls is logged.
 * Either Open overload must be called before GetGenerationTime can reach the legacy object;
 * without it, that method returns a fixed error code instead. Close and Dispose both release the
 * legacy object and clear the field, so a later Open starts with a fresh one.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda;
using LegacyEdaFcsDatabase = Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda.ChxCBKEEdaFcsDatabase;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda
{
    /// <summary>
    /// ユーザEDFファイルを制御するクラスのエイリアス
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxCBKEEdaFcsDatabase : IChxCBKEEdaFcsDatabase, IDisposable
    {
        /// <summary>
        /// ユーザEDFファイルを制御するオブジェクト
        /// </summary>
        private LegacyEdaFcsDatabase cbkeEdaFcsDatabase;

        #region インタフェースメソッド

        /// <summary>
        /// FCSデータベースが格納されているパスを取得して、FCSデータベースのファイルのパスを設定する
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <param name="fcsStationName">FCSステーション名</param>
        /// <returns>呼び出し結果</returns>
        public uint Open(string vpProjectName, string fcsStationName)
        {
            // インスタンスが無い場合、作成する
            if (cbkeEdaFcsDatabase == null)
            {
                // Created lazily so both Open overloads share one legacy object; a repeated call
                // reuses the existing instance rather than replacing it.
                cbkeEdaFcsDatabase = new LegacyEdaFcsDatabase();
            }

            // The legacy code is returned unchanged after logging. The instance stays in place
            // even when opening fails, so a later GetGenerationTime still calls into it.
            uint result = cbkeEdaFcsDatabase.Open(vpProjectName, fcsStationName);
            if (result != ResultCode.Success)
            {
                //エラーのときはログを出す
                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                "ChxCBKEEdaFcsDatabase.Open", vpProjectName + ", " + fcsStationName, result);
                LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
            }

            return result;
        }

        /// <summary>
        /// パラメータで指定されたFCSデータベースのファイルを開き、データベースのファイルのパスを記憶する
        /// </summary>
        /// <param name="fcsDatabaseFilePath">FCSデータベースのファイルのパス</param>
        /// <returns>呼び出し結果</returns>
        public uint Open(string fcsDatabaseFilePath)
        {
            // インスタンスが無い場合、作成する
            if (cbkeEdaFcsDatabase == null)
            {
                // The path overload shares the same lazily created instance as the
                // project-and-station overload.
                cbkeEdaFcsDatabase = new LegacyEdaFcsDatabase();
            }

            // This overload opens the given file directly instead of deriving it from project and
            // station names, and the log records the path as its parameter.
            uint result = cbkeEdaFcsDatabase.Open(fcsDatabaseFilePath);
            if (result != ResultCode.Success)
            {
                //エラーのときはログを出す 
                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                "ChxCBKEEdaFcsDatabase.Open", fcsDatabaseFilePath, result);
                LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
            }

            return result;
        }

        /// <summary>
        /// FCSステーションのデータベース生成時刻を取得するメソッドです（UTC)
        /// </summary>
        /// <returns>呼び出し結果</returns>
        public GenerationTimeResult GetGenerationTime()
        {
            uint result = 0;
            GenerationTimeResult gtr = new GenerationTimeResult();
            uint generationSec = 0;
            ushort generationMSec = 0;
            // A null field means no Open has run since construction or since the last Close or
            // Dispose.
            if (cbkeEdaFcsDatabase != null)
            {
                result = cbkeEdaFcsDatabase.GetGenerationTime(ref generationSec, ref generationMSec);
                if (result != ResultCode.Success)
                {
                    //エラーのときはログを出す
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper,
                                                   GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                   "ChxCBKEEdaFcsDatabase.GetGenerationTime", result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
                else
                {
                    // Seconds and milliseconds are copied only on success; on failure the time
                    // fields are not set and only the code is meaningful.
                    gtr.U32Sec = generationSec;
                    gtr.U16MSec = generationMSec;
                }
            }
            else
            {
                // Fixed code reported when the legacy object does not exist. It is logged together
                // with a note that the object is not initialized.
                result = 0x20000117u;
                //エラーのときはログを出す
                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper,
                                                GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                "ChxCBKEEdaFcsDatabase.GetGenerationTime", result + ", "
                                                + "ChxCBKEEdaFcsDatabase is not initialized.");
                LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
            }
            
            // Result is assigned last, so every branch reports its code in the same field:
            // success, legacy failure, or missing instance.
            gtr.Result = result;
            return gtr;
        }

        /// <summary>
        /// オブジェクトの破棄処理を行います
        /// </summary>
        public void Close()
        {
            // Close releases the legacy object the same way Dispose does, and the proxy can still
            // be used again through a later Open.
            Dispose(true);
        }
        #endregion インタフェースメソッド
        #region IDisposable

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChxCBKEEdaFcsDatabase()
        {
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing">クラス内部からの呼び出しかどうか</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check and the clearing of the field make repeated Close or Dispose
                // calls do nothing after the first release.
                if (cbkeEdaFcsDatabase != null)
                {
                    cbkeEdaFcsDatabase.Dispose();
                    cbkeEdaFcsDatabase = null;
                }
            }
        }
        #endregion IDisposable
    }
}
