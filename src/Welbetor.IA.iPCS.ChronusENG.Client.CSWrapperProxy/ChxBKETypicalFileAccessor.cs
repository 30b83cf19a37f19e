/*
 * Reads and writes typical files and lists TYPS entries for WCF clients by delegating to the
 * CSWrapper accessor of the same name. ReadTypFile and WriteTypFile run the accessor call on a
 * dedicated STA thread and wait for it with Join. They capture any exception there and rethrow it
 * on the calling thread with its original stack trace. Around that call, the typical data graph is
 * deep-copied field by field between the service-contract types and the wrapper types: after the
 * call when reading, before it when writing. Each method's using statement assigns the accessor
 * field, and Dispose releases whatever it refers to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKETypicalFileAccessor : IChxBKETypicalFileAccessor, IDisposable
    {
        /// <summary>
        /// Holds the wrapper accessor of the most recent call. Each method assigns a new one in its
        /// using statement, which disposes it when the method leaves that block.
        /// </summary>
        private global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.IChxBKETypicalFileAccessor accessor;

        /// <summary>
        /// タイピカルを読み込みます。
        /// </summary>
        /// <param name="typFolderPath">タイピカルファイルのあるワーキングコピーフォルダ</param>
        /// <param name="chWorkingCopyFolderPath">Chxへのパスを含んだワーキングコピーフォルダ</param>
        /// <returns></returns>
        public ReadTypFileResult ReadTypFile(string typFolderPath, string chWorkingCopyFolderPath)
        {
            // Pairs the accessor's numeric code with the converted data. The code is passed
            // through exactly as returned and is not interpreted here.
            var result = new ReadTypFileResult();

            // Created beforehand because the accessor fills it by ref inside the lambda below.
            // After Join, the calling thread reads what the worker wrote through this captured
            // variable.
            global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalData wrapperData = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalData();
            uint readResult = 0;
            // Set only if the worker throws; it stays null on success.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo readError = null;

            // スレッドを独立させないとWCF通信でエクセルに接続できない。
            using (accessor = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalFileAccessor())
            {
                // The lambda reports back only through the captured readResult and readError.
                // Catching inside it keeps an exception from going unhandled on the worker thread,
                // which in .NET would end the whole process.
                var thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        readResult = accessor.ReadTypFile(typFolderPath, ref wrapperData, chWorkingCopyFolderPath);
                    }
                    catch (Exception ex)
                    {
                        readError = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                    }
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();
                // Join blocks until the worker finishes. This makes the captured results complete
                // before they are read, and keeps the using block from disposing the accessor
                // while the worker still uses it.
                thread.Join();
            }

            // スレッドで起きた例外は呼び出しのスレッドで投げ直し、その呼び出しだけを失敗させる。
            readError?.Throw();

            // エクセルから取得したデータをプロクシが保持しているクラスに移し替える。
            var proxyTypicalData = new ChxBKETypicalData();
            // This point is reached only if the read did not throw. The data is still copied when
            // readResult is non-zero, so callers should check Result before relying on
            // TypicalData.
            proxyTypicalData.DrwTYPI = wrapperData.DrwTYPI;
            proxyTypicalData.NeedUpdate = wrapperData.NeedUpdate;
            proxyTypicalData.SerialNo = wrapperData.SerialNo;
            proxyTypicalData.TypName = wrapperData.TypName;
            proxyTypicalData.TypObjName = wrapperData.TypObjName;
            foreach (var wrapperFuncInfo in wrapperData.FuncInfoAry)
            {
                // Each function info is created first and then filled with its converted function
                // data, so entries keep their source order. The fields copied match ChxBKEMfbEpa's
                // wrapper-to-proxy conversion one for one.
                var proxyFuncInfo = new WrapperServiceInterface.ChxBKEFuncInfo()
                {
                    BlockKind = wrapperFuncInfo.BlockKind,
                    ChkNo = wrapperFuncInfo.ChkNo,
                    CsSrc = wrapperFuncInfo.CsSrc,
                    DtlEdit = wrapperFuncInfo.DtlEdit,
                    Inst = wrapperFuncInfo.Inst,
                    TagName = wrapperFuncInfo.TagName
                };
                foreach (var wrapperFuncData in wrapperFuncInfo.FuncDataAry)
                {
                    var proxyFuncData = new WrapperServiceInterface.ChxBKEFuncData();
                    proxyFuncData.ChildFlg = wrapperFuncData.ChildFlg;
                    proxyFuncData.ChkFuncNo = wrapperFuncData.ChkFuncNo;
                    proxyFuncData.ChkFuncParam = wrapperFuncData.ChkFuncParam;
                    foreach (var cmbData in wrapperFuncData.CmbDataArray)
                    {
                        proxyFuncData.CmbDataArray.Add(cmbData);
                    }
                    proxyFuncData.CombFuncNo = wrapperFuncData.CombFuncNo;
                    proxyFuncData.DataIndex = wrapperFuncData.DataIndex;
                    proxyFuncData.DispNo = wrapperFuncData.DispNo;
                    proxyFuncData.EditChkFlg = wrapperFuncData.EditChkFlg;
                    proxyFuncData.Id = wrapperFuncData.Id;
                    proxyFuncData.InputType = wrapperFuncData.InputType;
                    proxyFuncData.Max = wrapperFuncData.Max;
                    proxyFuncData.MaxLen = wrapperFuncData.MaxLen;
                    proxyFuncData.Min = wrapperFuncData.Min;
                    proxyFuncData.ReplaceStr = wrapperFuncData.ReplaceStr;
                    proxyFuncData.SaveInputType = wrapperFuncData.SaveInputType;
                    proxyFuncData.SubDispNo = wrapperFuncData.SubDispNo;
                    proxyFuncData.SubId = wrapperFuncData.SubId;
                    proxyFuncData.Title = wrapperFuncData.Title;
                    proxyFuncData.TypComment = wrapperFuncData.TypComment;
                    proxyFuncData.TypicalData = wrapperFuncData.TypicalData;
                    proxyFuncData.TypObjectData = wrapperFuncData.TypObjectData;
                    proxyFuncInfo.FuncDataAry.Add(proxyFuncData);
                }
                proxyTypicalData.FuncInfoAry.Add(proxyFuncInfo);
            }

            result.Result = readResult;
            result.TypicalData = proxyTypicalData;
            return result;
        }

        /// <summary>
        /// TYPSからTyp.rgeの一覧を取得します。
        /// </summary>
        /// <param name="typFolderPath"></param>
        /// <returns></returns>
        public ReadTYPSResult ReadTYPS(string typFolderPath)
        {
            // Unlike the read and write paths, this call runs directly on the calling thread. The
            // out string and the code are stored in the result as returned.
            var result = new ReadTYPSResult();
            using (accessor = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalFileAccessor())
            {
                string typs;
                result.Result = accessor.ReadTYPS(typFolderPath, out typs);
                result.Typs = typs;
            }
            return result;
        }

        /// <summary>
        /// エクセルモジュールを使用してタイピカルを出力する。タイピカルデータを使用。
        /// </summary>
        /// <param name="typFolderPath"></param>
        /// <param name="typicalData"></param>
        /// <returns></returns>
        public uint WriteTypFile(string typFolderPath, ChxBKETypicalData typicalData)
        {
            // Arguments are checked before any conversion or accessor creation. A null or empty
            // path fails at once with ArgumentException, and a null typicalData with
            // ArgumentNullException.
            if (string.IsNullOrEmpty(typFolderPath))
            {
                throw new ArgumentException("typFolderPath cannot be null or empty.", "typFolderPath");
            }

            if (typicalData == null)
            {
                throw new ArgumentNullException("typicalData", "typicalData cannot be null.");
            }

            // The whole graph is converted on the calling thread before the worker starts, so the
            // worker only hands it to the accessor. Every list is created fresh, and CmbDataArray
            // entries are copied into a new list instead of sharing the caller's.
            var wrapperData = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalData();
            wrapperData.DrwTYPI = typicalData.DrwTYPI;
            wrapperData.NeedUpdate = typicalData.NeedUpdate;
            wrapperData.SerialNo = typicalData.SerialNo;
            wrapperData.TypName = typicalData.TypName;
            wrapperData.TypObjName = typicalData.TypObjName;
            wrapperData.FuncInfoAry = new List<global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncInfo>();
            foreach (var proxyFuncInfo in typicalData.FuncInfoAry)
            {
                var wrapperFuncInfo = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncInfo();
                wrapperFuncInfo.BlockKind = proxyFuncInfo.BlockKind;
                wrapperFuncInfo.ChkNo = proxyFuncInfo.ChkNo;
                wrapperFuncInfo.CsSrc = proxyFuncInfo.CsSrc;
                wrapperFuncInfo.DtlEdit = proxyFuncInfo.DtlEdit;
                wrapperFuncInfo.Inst = proxyFuncInfo.Inst;
                wrapperFuncInfo.TagName = proxyFuncInfo.TagName;
                wrapperFuncInfo.FuncDataAry = new List<global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncData>();
                foreach (var proxyFuncData in proxyFuncInfo.FuncDataAry)
                {
                    var wrapperFuncData = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncData();
                    wrapperFuncData.ChildFlg = proxyFuncData.ChildFlg;
                    wrapperFuncData.ChkFuncNo = proxyFuncData.ChkFuncNo;
                    wrapperFuncData.ChkFuncParam = proxyFuncData.ChkFuncParam;
                    wrapperFuncData.CmbDataArray = new List<string>();
                    wrapperFuncData.CmbDataArray.AddRange(proxyFuncData.CmbDataArray);
                    wrapperFuncData.CombFuncNo = proxyFuncData.CombFuncNo;
                    wrapperFuncData.DataIndex = proxyFuncData.DataIndex;
                    wrapperFuncData.DispNo = proxyFuncData.DispNo;
                    wrapperFuncData.EditChkFlg = proxyFuncData.EditChkFlg;
                    wrapperFuncData.Id = proxyFuncData.Id;
                    wrapperFuncData.InputType = proxyFuncData.InputType;
                    wrapperFuncData.Max = proxyFuncData.Max;
                    wrapperFuncData.MaxLen = proxyFuncData.MaxLen;
                    wrapperFuncData.Min = proxyFuncData.Min;
                    wrapperFuncData.ReplaceStr = proxyFuncData.ReplaceStr;
                    wrapperFuncData.SaveInputType = proxyFuncData.SaveInputType;
                    wrapperFuncData.SubDispNo = proxyFuncData.SubDispNo;
                    wrapperFuncData.SubId = proxyFuncData.SubId;
                    wrapperFuncData.Title = proxyFuncData.Title;
                    wrapperFuncData.TypComment = proxyFuncData.TypComment;
                    wrapperFuncData.TypicalData = proxyFuncData.TypicalData;
                    wrapperFuncData.TypObjectData = proxyFuncData.TypObjectData;
                    wrapperFuncInfo.FuncDataAry.Add(wrapperFuncData);
                }
                wrapperData.FuncInfoAry.Add(wrapperFuncInfo);
            }

            // Follows the same capture pattern as ReadTypFile. The worker sets writeResult or
            // writeError, and Join makes both visible before they are checked.
            uint writeResult = 0;
            System.Runtime.ExceptionServices.ExceptionDispatchInfo writeError = null;

            using (accessor = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalFileAccessor())
            {
                var writeThread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        writeResult = accessor.WriteTypFile(typFolderPath, wrapperData);
                    }
                    catch (Exception ex)
                    {
                        writeError = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                    }
                });
                writeThread.SetApartmentState(System.Threading.ApartmentState.STA);
                writeThread.Start();
                writeThread.Join();
            }

            // An exception from the accessor surfaces here with its original stack trace.
            // Otherwise the accessor's code is returned unchanged.
            writeError?.Throw();

            return writeResult;
        }

        /// <summary>
        /// Standard dispose pattern. The accessor is disposed only on the Dispose() path, and the
        /// field is cleared so a second Dispose call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && accessor != null)
            {
                accessor.Dispose();
                accessor = null;
            }
        }


        /// <summary>
        /// SuppressFinalize tells the runtime that no finalizer needs to run for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
