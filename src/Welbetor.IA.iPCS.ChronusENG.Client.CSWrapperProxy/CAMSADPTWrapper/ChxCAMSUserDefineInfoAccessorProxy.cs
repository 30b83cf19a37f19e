/*
 * Reads the list of alarm group names from a fixed definition file inside a project's system
 * common folder. GetAlarmGroupNames first registers the project with ChxBKEFilePathProxy. It then
 * asks that proxy for the common path with no file ID, appends a fixed relative file name, and
 * loads the file as a table through UserDefineInfoWrap. Row 0 of the table is treated as the
 * header, and the column headed AlarmGroupName is located. Every later row's cell from that column
 * is then added to the result. Any non-success code from the path lookup or the load is passed
 * back unchanged as the result.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.CAMSADPTWrapper;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda;
using Welbetor.IA.iPCS.CENTUMVP.ENG.CAMS.ADPT.Wrapper;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.CAMSADPTWrapper
{
    /// <summary>
    /// CAMSユーザ定義情報ファイルへの正引きアクセスファサード
    /// </summary>
    /// <remarks>COMポーリングモデルの場合、適切なインスタンスライフサイクル(Singleton/PerCall/PerSession)を指定保持してください。 </remarks>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxCAMSUserDefineInfoAccessorProxy : IChxCAMSUserDefineInfoAccessor
    {
        /// <summary>
        /// アラームグループ名定義ファイル（特殊）ファイル名
        /// </summary>
        private const string alarmGroupEdfFileName = @"CAMS_for_HIS\CAMSAlmgrp.edf";

        /// <summary>
        /// 操作成功を表す値
        /// </summary>
        private const uint success = 0u;

        /// <summary>
        /// アラームグループ名定義ファイル (特殊) よりアラームグループ名のリストを取得する
        /// </summary>
        /// <param name="vpProjectName">プロジェクトパス(パスのみか、パスとファイル名)、
        /// プロジェクト名</param>
        /// <returns>ファンクション結果</returns>
        public AlarmGroupNamesResult GetAlarmGroupNames(string vpProjectName)
        {
            AlarmGroupNamesResult ret = new AlarmGroupNamesResult();

            // 入力パラメータプロジェクト名が不正な場合
            if (string.IsNullOrEmpty(vpProjectName))
            {
                // A null or empty project name stops before any path lookup: the fixed code 87 is
                // returned and no names are added.
                ret.Result = 87u;
                return ret;
            }

            // InitProject must run before GetSystemCommPath, because the path getter only finds
            // projects already registered in the shared path table. The returned path is used as a
            // folder that the fixed relative name is appended to.
            ChxBKEFilePathProxy projectPath = new ChxBKEFilePathProxy();
            projectPath.InitProject(vpProjectName);
            FilePathResult pathResult = projectPath.GetSystemCommPath(vpProjectName, null);
            if (pathResult.Result != success)
            {
                ret.Result = pathResult.Result;
                return ret;
            }
            // Path.Combine inserts a separator when needed. For example, a path C:\P\Comm gives
            // C:\P\Comm\CAMS_for_HIS\CAMSAlmgrp.edf.
            string filePath = Path.Combine(pathResult.Path, alarmGroupEdfFileName);
            using (UserDefineInfoWrap accessor = new UserDefineInfoWrap(vpProjectName,
                                                                        filePath,
                                                                        UserDefineInfoType.AlarmGroup))
            {
                string[,] values = null;
                string edfName = null;
                // The status from Load is cast to the uint result. The using block disposes the
                // wrapper on every return path, including the early returns below.
                ret.Result = (uint)accessor.Load(ref values, ref edfName);
                //正常終了したかどうか
                if (ret.Result != success)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper,
                                                   GetType().Name + "." + MethodBase.GetCurrentMethod().ToString(),
                                                   "UserDefineInfoWrap.Load", ret.Result);
                    LoggingManager.Instance.LogMessage(message, Logging.MessageLevel.Error);

                    return ret;
                }

                //ヘッダー行のみのとき
                if (values.GetLength(0) <= 1)
                {
                    // リソースが存在しないため、空リストを返却する
                    return ret;
                }

                //アラームグループ名列のインデックスを取得
                int columnNum = -1;
                // Only the header row is scanned, and the loop stops at the first match. A
                // duplicated header therefore uses its leftmost column, and a missing one leaves
                // -1.
                for (int i = 0; i < values.GetLength(1); i++)
                {
                    if (values[0, i] == "AlarmGroupName")
                    {
                        columnNum = i;
                        break;
                    }
                }
                //指定された列が存在しない場合
                if (columnNum < 0)
                {
                    //空リストを返却する
                    return ret;
                }

                // Data rows start at 1 to skip the header. For example, a 3-row table with the
                // name in column 2 adds values[1,2] and then values[2,2], in file order and
                // without filtering empty cells.
                for (int i = 1; i < values.GetLength(0); i++)
                {
                    ret.AlarmGroupNames.Add(values[i, columnNum]);
                }
            }
            return ret;
        }
    }
}
