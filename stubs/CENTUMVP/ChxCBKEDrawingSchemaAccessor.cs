// Stand-in for CENTUM VP: reads the drawing schema <folder>\DrawSrcSchema.xml (XmlSerializer: DrawSrcSchema of Entry Id, SubId with their instrument data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Access to the drawing schema.
    /// </summary>
    public interface IChxCBKEDrawingSchemaAccessor
    {
        uint ReadDrawSrcSchema(string folderPath);

        uint ReadInstData(string id, string subId, string inst, ref ChxCBKEInstData instData);
    }

    /// <summary>
    /// Instrument data of a schema entry; LimitData is null when it has none.
    /// </summary>
    public class ChxCBKEInstData
    {
        public string DefaultInf { get; set; }
        public List<string> InstAry { get; set; } = new List<string>();
        public List<ChxCBKEColData> ColDataPtrAry { get; set; } = new List<ChxCBKEColData>();
        public ChxCBKELimitData LimitData { get; set; }
    }

    /// <summary>
    /// Column data of an item.
    /// </summary>
    public class ChxCBKEColData
    {
        public int CheckFnc { get; set; }
        public string CheckFncParm { get; set; }
        public int CmbDataFnc { get; set; }
        public List<string> ComboItem { get; set; } = new List<string>();
        public string DataID { get; set; }
        public int DataIndex { get; set; }
        public string Max { get; set; }
        public int MaxLen { get; set; }
        public string Min { get; set; }
        public string Title { get; set; }
        public List<int> TitleIDAry { get; set; } = new List<int>();
        public int Type { get; set; }
    }

    /// <summary>
    /// Limit data of an instrument.
    /// </summary>
    public class ChxCBKELimitData
    {
        public List<string> IDArray { get; set; } = new List<string>();
        public List<ChxCBKELimitItem> LimitItemPtrAry { get; set; } = new List<ChxCBKELimitItem>();
    }

    /// <summary>
    /// One limit item.
    /// </summary>
    public class ChxCBKELimitItem
    {
        public List<string> IDArray { get; set; } = new List<string>();
        public string SetParam { get; set; }
    }

    /// <summary>
    /// The drawing schema file.
    /// </summary>
    [XmlRoot("DrawSrcSchema")]
    public class ChxCBKEDrawSrcSchema
    {
        [XmlElement("Entry")]
        public List<ChxCBKEDrawSchemaEntry> Entries { get; set; } = new List<ChxCBKEDrawSchemaEntry>();
    }

    /// <summary>
    /// An entry of the drawing schema: (Id, SubId) and its instrument data.
    /// </summary>
    public class ChxCBKEDrawSchemaEntry : ChxCBKEInstData
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string SubId { get; set; }
    }

    /// <summary>
    /// Reads the drawing schema and its instrument data.
    /// </summary>
    public class ChxCBKEDrawingSchemaAccessor : IChxCBKEDrawingSchemaAccessor, IDisposable
    {
        /// <summary>
        /// The name of the schema file in its folder.
        /// </summary>
        public const string SchemaFileName = "DrawSrcSchema.xml";

        private ChxCBKEDrawSrcSchema schema = new ChxCBKEDrawSrcSchema();

        /// <summary>
        /// Loads the schema file of the folder; 1 when the folder is not given or its file is missing or not a schema.
        /// </summary>
        public uint ReadDrawSrcSchema(string folderPath)
        {
            string path = folderPath == null ? null : Path.Combine(folderPath, SchemaFileName);
            if (!File.Exists(path))
            {
                return 1;
            }

            try
            {
                using (var reader = File.OpenText(path))
                {
                    this.schema = (ChxCBKEDrawSrcSchema)new XmlSerializer(typeof(ChxCBKEDrawSrcSchema)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Gives the entry of (id, subId) whose instrument list holds inst; 2 when there is none.
        /// </summary>
        public uint ReadInstData(string id, string subId, string inst, ref ChxCBKEInstData instData)
        {
            ChxCBKEInstData entry = this.schema.Entries.FirstOrDefault(e => e.Id == id && e.SubId == subId && e.InstAry.Contains(inst));
            if (entry == null)
            {
                return 2;
            }

            instData = entry;
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
