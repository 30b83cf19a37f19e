/*
 * Exposes tag-comment lookups as a WCF service by forwarding each call to the same-named class in
 * the CSWrapper namespace and copying data between the service-contract types and that class's
 * types. Each public method creates a fresh wrapper object inside a using block. It converts any
 * incoming proxy objects to wrapper objects, makes the call, and converts the results back only
 * when the call returns true. The private Convert methods form a field-by-field deep copy in two
 * directions: proxy to wrapper for inputs, and wrapper to proxy for outputs. Each one walks down
 * from typical data to function info to function data.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// ChxBKEMfbEpaのWCFラッパー
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEMfbEpa : IChxBKEMfbEpa
    {

        /// <summary>
        /// Does nothing. Under InstanceContextMode.Single, WCF hosts one instance for all calls,
        /// and this class keeps no state between them because each method builds and disposes its
        /// own wrapper object.
        /// </summary>
        public ChxBKEMfbEpa()
        {
        }

        /// <summary>
        /// Reads the tag comments for a typical file into a new typicalData graph. typicalData is
        /// set to null first so the out parameter is assigned on every path. It stays null whenever
        /// the wrapper returns false; on true it becomes a proxy-type deep copy of what the wrapper
        /// filled in.
        /// </summary>
        public bool GetTagComment(string vpProjectName, string vpFCSStationName, string typFilePath, string workingCopyFolderPath, out ChxBKETypicalData typicalData, bool bSkipCheck)
        {
            bool ret = false;
            typicalData = null;
            using (var actualObj = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEMfbEpa())
            {
                // The wrapper takes the data by ref and fills it, so a blank object is passed in
                // rather than null.
                global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalData typicalData_cs = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalData();
                ret = actualObj.GetTagComment(vpProjectName, vpFCSStationName, typFilePath, workingCopyFolderPath, ref typicalData_cs, bSkipCheck);
                if (ret)
                {
                    typicalData = ConvertWrapperTypicalDataToProxyTypicalData(typicalData_cs);
                }
            }
            return ret;
        }

        /// <summary>
        /// Updates a caller-supplied function info. On false the caller's funcInfo is left exactly
        /// as it was, because the copy back happens only on true. On true it is replaced by a new
        /// object rather than updated in place, so other references to the old instance do not see
        /// the result.
        /// </summary>
        public bool GetTagComment(string vpProjectName, string vpFCSStationName, ref ChxBKEFuncInfo funcInfo, bool bSkipCheck)
        {
            bool ret = false;
            using (var actualObj = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEMfbEpa())
            {
                // A null funcInfo becomes an empty wrapper object here, so the wrapper never
                // receives null.
                var funcInfo_cs = ConvertProxyFuncInfoToWrapperFuncInfo(funcInfo);
                ret = actualObj.GetTagComment(vpProjectName, vpFCSStationName, ref funcInfo_cs, bSkipCheck);
                if (ret)
                {
                    funcInfo = ConvertWrapperFuncInfoToProxyFuncInfo(funcInfo_cs);
                }
            }
            return ret;
        }

        /// <summary>
        /// Works like the funcInfo-only overload but also round-trips a function data object. Both
        /// are copied back together and only on success, so the caller never gets one updated
        /// without the other.
        /// </summary>
        public bool GetTagComment(string vpProjectName, string vpFCSStationName, ref ChxBKEFuncInfo funcInfo, ref ChxBKEFuncData funcData, bool bSkipCheck)
        {
            bool ret = false;
            using (var actualObj = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEMfbEpa())
            {
                var funcInfo_cs = ConvertProxyFuncInfoToWrapperFuncInfo(funcInfo);
                var funcData_cs = ConvertProxyFuncDataToWrapperFuncData(funcData);
                ret = actualObj.GetTagComment(vpProjectName, vpFCSStationName, ref funcInfo_cs, ref funcData_cs, bSkipCheck);
                if (ret)
                {
                    funcInfo = ConvertWrapperFuncInfoToProxyFuncInfo(funcInfo_cs);
                    funcData = ConvertWrapperFuncDataToProxyFuncData(funcData_cs);
                }
            }
            return ret;
        }

        /// <summary>
        /// Deep-copies proxy function info into the wrapper type, converting each FuncDataAry entry
        /// through ConvertProxyFuncDataToWrapperFuncData in the same order. For null input it
        /// returns a default-constructed wrapper object instead of null.
        /// </summary>
        private global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncInfo ConvertProxyFuncInfoToWrapperFuncInfo(ChxBKEFuncInfo proxyData)
        {
            var wData = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncInfo();
            if (proxyData == null)
            {
                return wData;
            }

            wData.BlockKind = proxyData.BlockKind;
            wData.ChkNo = proxyData.ChkNo;
            wData.CsSrc = proxyData.CsSrc;
            wData.DtlEdit = proxyData.DtlEdit;
            wData.Inst = proxyData.Inst;
            wData.TagName = proxyData.TagName;
            wData.FuncDataAry = new List<global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncData>();
            foreach (var pData in proxyData.FuncDataAry)
            {
                var wFuncData = ConvertProxyFuncDataToWrapperFuncData(pData);
                wData.FuncDataAry.Add(wFuncData);
            }
            return wData;
        }

        /// <summary>
        /// Copies every function data field into a new wrapper object. CmbDataArray gets a new
        /// list, so later changes to the wrapper's list do not touch the caller's. Null input gives
        /// a default-constructed object.
        /// </summary>
        private global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncData ConvertProxyFuncDataToWrapperFuncData(ChxBKEFuncData proxyData)
        {
            var wData = new global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncData();
            if (proxyData == null)
            {
                return wData;
            }

            wData.ChildFlg = proxyData.ChildFlg;
            wData.ChkFuncNo = proxyData.ChkFuncNo;
            wData.ChkFuncParam = proxyData.ChkFuncParam;
            wData.CmbDataArray = new List<string>();
            wData.CmbDataArray.AddRange(proxyData.CmbDataArray);
            wData.CombFuncNo = proxyData.CombFuncNo;
            wData.DataIndex = proxyData.DataIndex;
            wData.DispNo = proxyData.DispNo;
            wData.EditChkFlg = proxyData.EditChkFlg;
            wData.Id = proxyData.Id;
            wData.InputType = proxyData.InputType;
            wData.Max = proxyData.Max;
            wData.MaxLen = proxyData.MaxLen;
            wData.Min = proxyData.Min;
            wData.ReplaceStr = proxyData.ReplaceStr;
            wData.SaveInputType = proxyData.SaveInputType;
            wData.SubDispNo = proxyData.SubDispNo;
            wData.SubId = proxyData.SubId;
            wData.Title = proxyData.Title;
            wData.TypComment = proxyData.TypComment;
            wData.TypicalData = proxyData.TypicalData;
            wData.TypObjectData = proxyData.TypObjectData;
            return wData;
        }

        /// <summary>
        /// Builds proxy typical data from the wrapper result and converts each function info in
        /// order. It is called only after a successful GetTagComment, with the object created at
        /// the start of that call.
        /// </summary>
        private ChxBKETypicalData ConvertWrapperTypicalDataToProxyTypicalData(global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKETypicalData wrapperData)
        {
            var pData = new ChxBKETypicalData();
            pData.DrwTYPI = wrapperData.DrwTYPI;
            pData.NeedUpdate = wrapperData.NeedUpdate;
            pData.SerialNo = wrapperData.SerialNo;
            pData.TypName = wrapperData.TypName;
            pData.TypObjName = wrapperData.TypObjName;
            foreach (var wFuncInfo in wrapperData.FuncInfoAry)
            {
                var pFuncInfo = ConvertWrapperFuncInfoToProxyFuncInfo(wFuncInfo);
                pData.FuncInfoAry.Add(pFuncInfo);
            }
            return pData;
        }

        /// <summary>
        /// Wrapper-to-proxy counterpart of ConvertProxyFuncInfoToWrapperFuncInfo. It appends each
        /// converted function data to the new proxy object's FuncDataAry in source order.
        /// </summary>
        private ChxBKEFuncInfo ConvertWrapperFuncInfoToProxyFuncInfo(global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncInfo wrapperData)
        {
            var pData = new ChxBKEFuncInfo();
            pData.BlockKind = wrapperData.BlockKind;
            pData.ChkNo = wrapperData.ChkNo;
            pData.CsSrc = wrapperData.CsSrc;
            pData.DtlEdit = wrapperData.DtlEdit;
            pData.Inst = wrapperData.Inst;
            pData.TagName = wrapperData.TagName;
            foreach (var wFuncData in wrapperData.FuncDataAry)
            {
                var pFuncData = ConvertWrapperFuncDataToProxyFuncData(wFuncData);
                pData.FuncDataAry.Add(pFuncData);
            }
            return pData;
        }

        /// <summary>
        /// Adds the combo strings one by one to the CmbDataArray the new proxy object already
        /// holds, and assigns every other field directly from the wrapper object.
        /// </summary>
        private ChxBKEFuncData ConvertWrapperFuncDataToProxyFuncData(global::Welbetor.IA.iPCS.ChronusENG.CSWrapper.ChxBKEFuncData wrapperData)
        {
            var pData = new ChxBKEFuncData();
            pData.ChildFlg = wrapperData.ChildFlg;
            pData.ChkFuncNo = wrapperData.ChkFuncNo;
            pData.ChkFuncParam = wrapperData.ChkFuncParam;
            foreach (var cmbData in wrapperData.CmbDataArray)
            {
                pData.CmbDataArray.Add(cmbData);
            }

            pData.CombFuncNo = wrapperData.CombFuncNo;
            pData.DataIndex = wrapperData.DataIndex;
            pData.DispNo = wrapperData.DispNo;
            pData.EditChkFlg = wrapperData.EditChkFlg;
            pData.Id = wrapperData.Id;
            pData.InputType = wrapperData.InputType;
            pData.Max = wrapperData.Max;
            pData.MaxLen = wrapperData.MaxLen;
            pData.Min = wrapperData.Min;
            pData.ReplaceStr = wrapperData.ReplaceStr;
            pData.SaveInputType = wrapperData.SaveInputType;
            pData.SubDispNo = wrapperData.SubDispNo;
            pData.SubId = wrapperData.SubId;
            pData.Title = wrapperData.Title;
            pData.TypComment = wrapperData.TypComment;
            pData.TypicalData = wrapperData.TypicalData;
            pData.TypObjectData = wrapperData.TypObjectData;

            return pData;
        }
    }
}
