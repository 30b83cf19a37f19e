/*
 * Service contract that reads an EDF file given by path. It returns the alarm process table, the
 * operator users, or one of three kinds of status label tables. Each result pairs a uint Result
 * code with its data. The three label operations share StatusLabelListResult, so system, alarm and
 * block labels can be told apart only by which operation was called.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtAlmDef;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.bkhis;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda
{
    /// <summary>
    /// Reads the alarm, user and status label data of EDF files.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEDataAccessor
    {
        [OperationContract]
        AlarmProcListResult GetAlarmProcList(string filePath);

        [OperationContract]
        OdtUserInfListResult GetOdtUserInfList(string filePath);

        [OperationContract]
        StatusLabelListResult GetSysStsLabelList(string filePath);

        [OperationContract]
        StatusLabelListResult GetAlmStsLabelList(string filePath);

        [OperationContract]
        StatusLabelListResult GetBlkStsLabelList(string filePath);
    }

    /// <summary>
    /// Alarm process table of an EDF file.
    /// </summary>
    [DataContract]
    public class AlarmProcListResult
    {
        [DataMember]
        public uint Result { get; set; }

        /// <summary>
        /// AlarmProcListResult has no constructor, so AlarmProcTbl stays null until it is set or
        /// received.
        /// </summary>
        [DataMember]
        public ChxBKEAlarmProcTbl AlarmProcTbl { get; set; }
    }

    /// <summary>
    /// Operator users of an EDF file.
    /// </summary>
    [DataContract]
    public class OdtUserInfListResult
    {
        /// <summary>
        /// The data contract serializer does not call this constructor, so a received result may
        /// still carry a null list.
        /// </summary>
        public OdtUserInfListResult()
        {
            OdtUserInfList = new List<ChxOdtUserInf>();
        }

        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<ChxOdtUserInf> OdtUserInfList { get; set; }
    }

    /// <summary>
    /// Status label tables of an EDF file.
    /// </summary>
    [DataContract]
    public class StatusLabelListResult
    {
        /// <summary>
        /// Locally built label results start with an empty list instead of null.
        /// </summary>
        public StatusLabelListResult()
        {
            StatusList = new List<ChxBKEStsNameEDFTbl>();
        }

        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<ChxBKEStsNameEDFTbl> StatusList { get; set; }
    }

    /// <summary>
    /// One status label table.
    /// </summary>
    [DataContract]
    public class ChxBKEStsNameEDFTbl
    {
        public ChxBKEStsNameEDFTbl()
        {
            Dummy = new List<byte>();
            StsStringList = new List<string>();
        }

        [DataMember]
        public string StsTblName { get; set; }

        /// <summary>
        /// Digit and Table are single bytes, so they can only carry values from 0 to 255.
        /// </summary>
        [DataMember]
        public byte Digit { get; set; }

        [DataMember]
        public byte Table { get; set; }

        [DataMember]
        public List<byte> Dummy { get; set; }

        /// <summary>
        /// No field records how many strings StsStringList should hold, so its count is whatever
        /// the sender put in.
        /// </summary>
        [DataMember]
        public List<string> StsStringList { get; set; }
    }
}
