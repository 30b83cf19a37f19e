/*
 * Resolves engineering file locations by delegating to legacy ChxBKEFilePath objects. Per-project
 * objects live in the shared CSWrapperGlobalObject.Instance.FilePaths table, keyed by project name
 * and reference counted through FilePathObject. InitProject adds an entry or increments its count,
 * and UnInitProject decrements the count and disposes the entry at zero. Each project getter looks
 * its entry up under a lock and returns null when the name was never initialized. A separate
 * accessor created in the constructor serves the project-independent lookup and is released by
 * Dispose. Every getter logs a non-success code and sets Path only on success.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda
{
    /// <summary>
    /// ファイル配置パス取得クラスのプロキシ
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEFilePathProxy : IChxBKEFilePath, IDisposable
    {
        /// <summary>
        /// プロジェクト名なしの取得メソッドを扱うインスタンス
        /// </summary>
        ChxBKEFilePath nonProjectAccessor;

        #region 構築／破棄
        /// <summary>
        /// 構築
        /// </summary>
        public ChxBKEFilePathProxy()
        {
            //プロジェクト名なしの取得メソッドを扱うインスタンスを作成
            nonProjectAccessor = new ChxBKEFilePath();

            //プロジェクト名なしの取得メソッドを扱うインスタンスの初期化
            uint ret = nonProjectAccessor.InitDummyProject();
            // If the dummy-project initialization fails, the accessor is disposed and the field
            // stays null. Construction itself still completes, but GetNonProjectSystemCommPath
            // then returns null instead of a result object.
            if (ret != ResultCode.Success)
            {
                //プロジェクト名なしの取得メソッドを扱うインスタンスを解放
                nonProjectAccessor.Dispose();
                nonProjectAccessor = null;
            }

        }
        #endregion

        #region インタフェースメソッド
        #region プロジェクト用
        /// <summary>
        /// プロジェクトの初期
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名（プロジェクトパスではありません）</param>
        /// <returns>Result code</returns>
        public uint InitProject(string vpProjectName)
        {
            // Starts as success so that the already-registered branch, which only increments the
            // count, reports success without calling the legacy initializer again.
            uint ret = ResultCode.Success;
            FilePathObject value = null;

            //初期化済みのプロジェクトか探す
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                // Lookup, creation and insertion all happen inside one lock on the shared table.
                // When two callers initialize the same name at once, the second finds the first
                // one's entry and only increments its count.
                if (!CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out value))
                {
                    //初期化していなければ、インスタンスを作成して初期化

                    //インスタンス作成
                    ChxBKEFilePath accessor = new ChxBKEFilePath();

                    //プロジェクト初期化
                    ret = accessor.InitProject(vpProjectName);
                    // Only a successfully initialized accessor is stored, and its FilePathObject
                    // starts with a count of 1. For example, two InitProject calls for the same
                    // name leave the count at 2.
                    if (ret == ResultCode.Success)
                    {
                        //辞書に保存
                        value = new FilePathObject(accessor);
                        // TryGetValue has just failed for this key, so the indexer assignment
                        // always adds a new entry here rather than replacing one.
                        CSWrapperGlobalObject.Instance.FilePaths[vpProjectName] = value;
                    }
                    else
                    {
                        //エラーのときはログを出して抜ける
                        string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam,
                                                       GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), 
                                                       "accessor.InitProject", vpProjectName, ret);
                        // On failure the new accessor is disposed and nothing is stored, so the
                        // next InitProject for that name starts again from scratch.
                        LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                        accessor.Dispose();
                    }
                }
                else
                {
                    //参照カウントをインクリメント
                    value.Count++;

                }
            }

            return ret;
        }

        #endregion
        #region プロジェクト非依存
        /// <summary>
        /// EngineerBKEパスの取得
        /// </summary>
        /// <param name="fileID">ファイルID </param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetNonProjectSystemCommPath(string fileID)
        {
            //結果格納用
            FilePathResult result = null;

            //取得用
            string value = string.Empty;
            // Without a working dummy-project accessor this returns null, not a FilePathResult
            // carrying an error code, so callers must test the result itself for null.
            if (nonProjectAccessor != null)
            {
                result = new FilePathResult();
                result.Result = nonProjectAccessor.GetSystemCommPath(fileID, ref value);
                if (result.Result == ResultCode.Success)
                {
                    // On failure Path is left unset on the result, so callers should check Result
                    // before reading Path.
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper,
                                                   GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), 
                                                   "nonProjectAccessor.GetSystemCommPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }

            return result;
        }
        #endregion
        #region プロジェクト依存
        /// <summary>
        /// 標準PJTリファレンスパスの取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名 </param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemPjtReferencePath(string vpProjectName)
        {
            //結果格納用
            FilePathResult result = null;
            // blnFind records the lookup outcome because the accessor is used after the lock is
            // released, outside the block where the lookup ran.
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            // The lock covers only the table lookup; the legacy path call below runs after the
            // lock is released.
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            // An unregistered project name is reported by a null return rather than by an error
            // code, because result is only created inside this branch.
            if (blnFind)
            {
                result = new FilePathResult();
                // Unlike GetSystemCommPath and GetSystemEtcPath, this legacy call takes no file
                // ID; the path depends only on the registered project.
                result.Result = fpo.GetSystemPjtRefrencePath(ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemPjtRefrencePath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }
            

            return result;
        }

        /// <summary>
        /// EngineerBKEパスの取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名 </param>
        /// <param name="fileID">ファイルID </param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemCommPath(string vpProjectName, string fileID)
        {
            //結果格納用
            FilePathResult result = null;
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                // Follows the same lookup-then-call shape as the other project getters. fileID is
                // forwarded unchanged, and GetAlarmGroupNames in the CAMS proxy passes null here.
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            // A found entry always produces a non-null result whose code comes straight from the
            // legacy call.
            if (blnFind)
            {
                result = new FilePathResult();
                result.Result = fpo.GetSystemCommPath(fileID, ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemCommPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }
            
            return result;
        }

        /// <summary>
        /// TOPパスの取得
        /// </summary>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetEngTopPath()
        {
            //結果格納用
            ChxBKEFilePath fpo = new ChxBKEFilePath();
            // This getter needs no InitProject call and never returns null. A fresh legacy
            // accessor is created per call, used once, and disposed before returning.
            FilePathResult result = new FilePathResult();

            //取得
            string value = string.Empty;
            result.Result = fpo.GetEngTopDir(ref value);
            if (result.Result == ResultCode.Success)
            {
                result.Path = value;
            }
            else
            {
                string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "fpo.GetEngTopDir", result.Result);
                LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
            }
            // Disposal runs after both the success branch and the failure branch, since neither of
            // them returns early.
            fpo.Dispose();

            return result;
        }

        /// <summary>
        /// ETCパスの取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名 </param>
        /// <param name="fileID">ファイルID </param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemEtcPath(string vpProjectName, string fileID)
        {
            //結果格納用
            FilePathResult result = null;
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            if (blnFind)
            {
                result = new FilePathResult();
                // The file ID is forwarded unchanged to the legacy ETC path lookup. The result is
                // null when the project is unregistered, as in the other project getters.
                result.Result = fpo.GetSystemEtcPath(fileID, ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemEtcPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }
            

            return result;
        }

        /// <summary>
        /// システムステータスラベル情報ファイル パスの取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemSysStsLabelEDFPath(string vpProjectName)
        {
            //結果格納用
            FilePathResult result = null;
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            if (blnFind)
            {
                result = new FilePathResult();
                // The three status-label getters differ only in which legacy method is called
                // here; none of them takes a file ID.
                result.Result = fpo.GetSystemSysStsLabelEDFPath(ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemSysStsLabelEDFPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }            

            return result;
        }

        /// <summary>
        /// 条件ステータスラベル情報ファイル パスの取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemAlmStsLabelEDFPath(string vpProjectName)
        {
            //結果格納用
            FilePathResult result = null;
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            if (blnFind)
            {
                result = new FilePathResult();
                result.Result = fpo.GetSystemAlmStsLabelEDFPath(ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemAlmStsLabelEDFPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }
            

            return result;
        }

        /// <summary>
        /// 機器ステータスラベル情報ファイル パスの取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemBlkStsLabelEDFPath(string vpProjectName)
        {
            //結果格納用
            FilePathResult result = null;
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            if (blnFind)
            {
                result = new FilePathResult();
                result.Result = fpo.GetSystemBlkStsLabelEDFPath(ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemBlkStsLabelEDFPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }
            

            return result;
        }

        /// <summary>
        /// 現用警報テーブル情報ファイル パスの取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemAlmTblEDFPath(string vpProjectName)
        {
            //結果格納用
            FilePathResult result = null;
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            if (blnFind)
            {
                result = new FilePathResult();
                // This getter has no legacy method of its own. It goes through the common-path
                // lookup with the fixed file ID SYALMTBL, so it returns what GetSystemCommPath
                // would return for that ID.
                result.Result = fpo.GetSystemCommPath("SYALMTBL", ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    // The log text names this getter rather than the GetSystemCommPath call it
                    // actually made.
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemAlmTblEDFPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }
            

            return result;
        }

        /// <summary>
        /// ユーザ認証情報ファイルパス の取得
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名</param>
        /// <returns>FilePathResult 型の値</returns>
        public FilePathResult GetSystemUserSeclPath(string vpProjectName)
        {
            //結果格納用
            FilePathResult result = null;
            bool blnFind = false;

            //取得用
            string value = string.Empty;
            ChxBKEFilePath fpo = null;

            FilePathObject fho = null;
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out fho))
                {
                    fpo = fho.FilePath;
                    blnFind = true;
                }
            }

            if (blnFind)
            {
                result = new FilePathResult();
                // Takes no file ID; the path comes from a dedicated legacy method on the
                // registered accessor.
                result.Result = fpo.GetSystemUserSeclPath(ref value);
                if (result.Result == ResultCode.Success)
                {
                    result.Path = value;
                }
                else
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(), "accessor.GetSystemUserSeclPath", result.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);
                }
            }
            

            return result;
        }
        #endregion
        #region プロジェクトの終了
        /// <summary>
        /// プロジェクトの終了
        /// </summary>
        /// <param name="vpProjectName">プロジェクト名（プロジェクトパスではありません）</param>
        public void UnInitProject(string vpProjectName)
        {
            FilePathObject value = null;

            //初期化済みのプロジェクトか探す
            lock (CSWrapperGlobalObject.Instance.FilePaths)
            {
                // An unknown name is ignored, so UnInitProject calls after the entry has been
                // removed do nothing.
                if (CSWrapperGlobalObject.Instance.FilePaths.TryGetValue(vpProjectName, out value))
                {
                    //参照カウントをデクリメントし、0になったら削除する
                    value.Count--;
                    // Worked count: after two InitProject calls the count is 2. The first
                    // UnInitProject makes it 1 and keeps the entry; the second makes it 0, removes
                    // the entry, and disposes the legacy accessor through FilePathObject. Removal
                    // and disposal both happen inside the lock, so no lookup can fetch the entry
                    // between the two steps.
                    if (value.Count == 0)
                    {
                        //Dictionaryから削除する
                        CSWrapperGlobalObject.Instance.FilePaths.Remove(vpProjectName);

                        //リソースの解放
                        value.Dispose();
                        value = null;
                    }
                }
            }
        }

        #endregion
        #endregion

        #region Overridable implementation of IDisposable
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
            // Only the constructor-made dummy-project accessor is released here. Per-project
            // entries in the shared table are released only through UnInitProject.
            if (disposing)
            {
                //プロジェクト名なしの取得メソッドを扱うインスタンスを解放
                if (nonProjectAccessor != null)
                {
                    nonProjectAccessor.Dispose();
                    nonProjectAccessor = null;
                }
            }
        }
        #endregion
    }
}
