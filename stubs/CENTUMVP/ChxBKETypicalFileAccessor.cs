// Stand-in for CENTUM VP: writes and reads the typical file <folder>\Typ.rge (XmlSerializer) and lists the typicals under a folder.
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Access to typical files.
    /// </summary>
    public interface IChxBKETypicalFileAccessor : IDisposable
    {
        uint ReadTypFile(string typFolderPath, ref ChxBKETypicalData typicalData, string chxWorkingCopyPath);

        uint ReadTYPS(string typFolderPath, out string typs);

        uint WriteTypFile(string typFolderPath, ChxBKETypicalData typicalData);
    }

    /// <summary>
    /// Typical files kept with XmlSerializer.
    /// </summary>
    public class ChxBKETypicalFileAccessor : IChxBKETypicalFileAccessor
    {
        /// <summary>
        /// The name of the typical file in its folder.
        /// </summary>
        public const string TypFileName = "Typ.rge";

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ChxBKETypicalData));

        /// <summary>
        /// Reads a typical file; null when it is missing.
        /// </summary>
        internal static ChxBKETypicalData Read(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            using (var reader = File.OpenText(path))
            {
                return (ChxBKETypicalData)Serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Reads the typical of the folder; 1 when it has none or its file is not a typical.
        /// </summary>
        public uint ReadTypFile(string typFolderPath, ref ChxBKETypicalData typicalData, string chxWorkingCopyPath)
        {
            ChxBKETypicalData data;
            try
            {
                data = Read(Path.Combine(typFolderPath, TypFileName));
            }
            catch (InvalidOperationException)
            {
                return 1;
            }

            if (data == null)
            {
                return 1;
            }

            typicalData = data;
            return 0;
        }

        /// <summary>
        /// Lists the names of the typicals in the folder and its subfolders, comma-separated; 1 when the folder is missing.
        /// </summary>
        public uint ReadTYPS(string typFolderPath, out string typs)
        {
            typs = string.Empty;
            if (!Directory.Exists(typFolderPath))
            {
                return 1;
            }

            typs = string.Join(",", Directory.GetFiles(typFolderPath, TypFileName, SearchOption.AllDirectories).Select(f => Read(f).TypName).OrderBy(n => n));
            return 0;
        }

        /// <summary>
        /// Writes the typical data to the folder's typical file; 1 when the folder can't be made or written.
        /// </summary>
        public uint WriteTypFile(string typFolderPath, ChxBKETypicalData typicalData)
        {
            try
            {
                Directory.CreateDirectory(typFolderPath);
                using (var writer = File.CreateText(Path.Combine(typFolderPath, TypFileName)))
                {
                    Serializer.Serialize(writer, typicalData);
                }
            }
            catch (IOException)
            {
                return 1;
            }

            return 0;
        }

        public void Dispose()
        {
        }
    }
}
