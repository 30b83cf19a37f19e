/*
 * Builds a list of block descriptions from source data for WCF clients. It calls the CSWrapper
 * block-info accessor on a dedicated STA thread and converts the results to service-contract
 * types. Exceptions from that thread are captured and rethrown on the caller, and a non-zero error
 * code from the accessor yields null instead of a list. Each block's detail map and GCNC list are
 * deep-copied into new proxy collections.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// ChxBlockInfoAccessorのWCFラッパー
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBlockInfoAccessor : IChxBlockInfoAccessor, IDisposable
    {
        /// <summary>
        /// Set by CreateBlockInfoList's using statement for the length of the call, and released by
        /// Dispose.
        /// </summary>
        private global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.IChxBlockInfoAccessor accessor;

        /// <summary>
        /// ブロックリストを作成します。
        /// </summary>
        /// <param name="sourceData"></param>
        /// <returns></returns>
        public List<ChxBKEMfbBlockInfo> CreateBlockInfoList(string sourceData)
        {
            // Returned as is, so a successful call with no blocks gives an empty list, which
            // callers can tell apart from the null returned on an error code.
            var result = new List<ChxBKEMfbBlockInfo>();
            List<global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEMfbBlockInfo> wrapperBlockInfos = new List<global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEMfbBlockInfo>();
            // Filled by ref on the worker thread and read only after Join.
            uint errorCode = 0;
            System.Runtime.ExceptionServices.ExceptionDispatchInfo error = null;
            using (accessor = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBlockInfoAccessor())
            {
                var thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        wrapperBlockInfos = accessor.CreateBlockInfoList(sourceData, ref errorCode);
                    }
                    catch (Exception ex)
                    {
                        error = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                    }
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();
                thread.Join();
            }

            // スレッドで起きた例外は呼び出しのスレッドで投げ直し、その呼び出しだけを失敗させる。
            error?.Throw();

            // The error code takes precedence over the returned list: with any non-zero code the
            // method returns null, even if the accessor also returned blocks.
            if (errorCode != 0)
            {
                return null;
            }

            foreach (var wrapperData in wrapperBlockInfos)
            {
                var proxyData = new ChxBKEMfbBlockInfo();
                proxyData.BlockType = wrapperData.BlockType;
                proxyData.ChkNo = wrapperData.ChkNo;
                proxyData.CsSrc = wrapperData.CsSrc;
                proxyData.Inst = wrapperData.Inst;
                proxyData.TagName = wrapperData.TagName;

                // DetailDataMapデータを変換
                proxyData.DetailDataMap = new Dictionary<string, ChxBKEMfbItemInf>();
                foreach (var wrapperMap in wrapperData.DetailDataMap)
                {
                    var key = wrapperMap.Key;
                    var value = wrapperMap.Value;
                    var pMap = new ChxBKEMfbItemInf();
                    pMap.ChildFlg = value.ChildFlg;
                    pMap.Data = value.Data;
                    pMap.DefaultEdit = value.DefaultEdit;
                    pMap.DispItem = value.DispItem;
                    pMap.RecNo = value.RecNo;
                    // A null ColData in the source becomes a default-constructed ChxCBKEColData,
                    // so every converted entry has a non-null ColData. The source field
                    // CheckFncParm is copied into CheckFncParam.
                    var pColData = new ChxCBKEColData();
                    if (value.ColData != null)
                    {
                        var wrapperColData = value.ColData;
                        pColData.CheckFnc = wrapperColData.CheckFnc;
                        pColData.CheckFncParam = wrapperColData.CheckFncParm;
                        pColData.CmbDataFnc = wrapperColData.CmbDataFnc;
                        pColData.ComboItem = wrapperColData.ComboItem;
                        pColData.DataID = wrapperColData.DataID;
                        pColData.DataIndex = wrapperColData.DataIndex;
                        pColData.Max = wrapperColData.Max;
                        pColData.MaxLen = wrapperColData.MaxLen;
                        pColData.Min = wrapperColData.Min;
                        pColData.Title = wrapperColData.Title;
                        pColData.TitleIDAry = wrapperColData.TitleIDAry;
                        pColData.Type = wrapperColData.Type;
                    }
                    pMap.ColData = pColData;
                    // Dictionary.Add throws ArgumentException on a repeated key. The keys are
                    // taken unchanged from the source map's entries.
                    proxyData.DetailDataMap.Add(key, pMap);
                }

                // GCNCInfAryデータを変換
                proxyData.GCNCInfAry = new List<ChxBKEMfbGCNCInfo>();
                foreach (var wrapperGCNCInfo in wrapperData.GCNCInfAry)
                {
                    var pGCNCInfo = new ChxBKEMfbGCNCInfo();
                    pGCNCInfo.DestBlkKind = wrapperGCNCInfo.DestBlkKind;
                    pGCNCInfo.DestChkNo = wrapperGCNCInfo.DestChkNo;
                    pGCNCInfo.RecNo = wrapperGCNCInfo.RecNo;
                    proxyData.GCNCInfAry.Add(pGCNCInfo);
                }
                result.Add(proxyData);
            }
            return result;
        }

        /// <summary>
        /// SuppressFinalize tells the runtime that no finalizer needs to run for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The accessor is disposed only on the Dispose() path, and the field is cleared so a
        /// repeated Dispose call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && accessor != null)
            {
                accessor.Dispose();
                accessor = null;
            }
        }
    }
}
