// Stand-in for CENTUM VP: one plant hierarchy record (reads and writes nothing).
namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.bkhis
{
    /// <summary>
    /// Plant hierarchy record.
    /// </summary>
    public class ChxOdtPlantClass
    {
        public string PlantName { get; set; }
        public int PlantNo { get; set; }
        public int ParentNo { get; set; }
        public int PlantType { get; set; }
        public int ObsOK { get; set; }
        public int MsgOK { get; set; }
        public int OpeOK { get; set; }
        public int AckOK { get; set; }
        public int SysOK { get; set; }
    }
}
