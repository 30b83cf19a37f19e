// Stand-in for CENTUM VP: fills tag comments from the station's [TagComment] records (tag, comment); reads typical files as ChxBKETypicalFileAccessor writes them.
using System;
using System.Linq;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Tag comments of the function blocks of a typical.
    /// </summary>
    public class ChxBKEMfbEpa : IDisposable
    {
        /// <summary>
        /// Reads the typical file and fills in its tags' comments.
        /// </summary>
        public bool GetTagComment(string vpProjectName, string vpFCSStationName, string typFilePath, string workingCopyFolderPath, ref ChxBKETypicalData typicalData, bool bSkipCheck)
        {
            ChxBKETypicalData data = ChxBKETypicalFileAccessor.Read(typFilePath);
            if (data == null)
            {
                return false;
            }

            bool ret = true;
            foreach (var funcInfo in data.FuncInfoAry)
            {
                var info = funcInfo;
                ret &= this.GetTagComment(vpProjectName, vpFCSStationName, ref info, bSkipCheck);
            }

            typicalData = data;
            return ret;
        }

        /// <summary>
        /// Fills the comment of the function info's tag into its function data.
        /// </summary>
        public bool GetTagComment(string vpProjectName, string vpFCSStationName, ref ChxBKEFuncInfo funcInfo, bool bSkipCheck)
        {
            string comment = Comment(vpProjectName, vpFCSStationName, funcInfo.TagName);
            if (comment == null)
            {
                return bSkipCheck;
            }

            foreach (var funcData in funcInfo.FuncDataAry)
            {
                funcData.TypComment = comment;
            }

            return true;
        }

        /// <summary>
        /// Fills the comment of the function info's tag into its function data and the given function data.
        /// </summary>
        public bool GetTagComment(string vpProjectName, string vpFCSStationName, ref ChxBKEFuncInfo funcInfo, ref ChxBKEFuncData funcData, bool bSkipCheck)
        {
            bool ret = this.GetTagComment(vpProjectName, vpFCSStationName, ref funcInfo, bSkipCheck);
            funcData.TypComment = Comment(vpProjectName, vpFCSStationName, funcInfo.TagName) ?? funcData.TypComment;
            return ret;
        }

        public void Dispose()
        {
        }

        private static string Comment(string project, string station, string tag)
        {
            var records = StandIn.ReadSection(StandIn.StationFile(project, station), "TagComment");
            return records == null ? null : records.Where(r => r[0] == tag).Select(r => r[1]).FirstOrDefault();
        }
    }
}
