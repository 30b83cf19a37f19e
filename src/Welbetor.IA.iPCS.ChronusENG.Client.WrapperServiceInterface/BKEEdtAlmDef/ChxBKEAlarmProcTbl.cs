using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtAlmDef
{
    /// <summary>
    /// Alarm process table: one entry per alarm level.
    /// </summary>
    [DataContract]
    public class ChxBKEAlarmProcTbl
    {
        [DataMember]
        public ChxBKEAlmProcTbl[] ArrayProc { get; set; }
    }

    /// <summary>
    /// Alarm process of one level: one unit per status bit.
    /// </summary>
    [DataContract]
    public class ChxBKEAlmProcTbl
    {
        [DataMember]
        public ChxBKEAlmBaseUnit[] AlmBaseUnit { get; set; }
    }

    /// <summary>
    /// Colour and priority of one status bit.
    /// </summary>
    [DataContract]
    public class ChxBKEAlmBaseUnit
    {
        [DataMember]
        public byte Color { get; set; }

        [DataMember]
        public byte Priority { get; set; }

        [DataMember]
        public byte DefColor { get; set; }

        [DataMember]
        public byte[] Reserved { get; set; }
    }
}
