// Stand-in for CENTUM VP's CAMS adapter: reads a user define information file (CSV, first row the header) into a 2-D array.
using System;
using System.IO;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.CAMS.ADPT.Wrapper
{
    /// <summary>
    /// Kinds of user define information.
    /// </summary>
    public enum UserDefineInfoType
    {
        AlarmGroup
    }

    /// <summary>
    /// User define information file access.
    /// </summary>
    public class UserDefineInfoWrap : IDisposable
    {
        /// <summary>The file is missing.</summary>
        public const int ErrNoFile = 2;

        private readonly string filePath;

        /// <summary>
        /// Creates the accessor of a file.
        /// </summary>
        public UserDefineInfoWrap(string projectName, string filePath, UserDefineInfoType type)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// Reads the file's rows and columns (row 0 the header) and its name; ErrNoFile when missing.
        /// </summary>
        public int Load(ref string[,] values, ref string edfName)
        {
            if (!File.Exists(filePath))
            {
                return ErrNoFile;
            }

            string[] lines = File.ReadAllLines(filePath);
            int columns = lines.Length == 0 ? 0 : lines[0].Split(',').Length;
            values = new string[lines.Length, columns];
            for (int row = 0; row < lines.Length; row++)
            {
                string[] fields = lines[row].Split(',');
                for (int column = 0; column < columns && column < fields.Length; column++)
                {
                    values[row, column] = fields[column];
                }
            }

            edfName = Path.GetFileName(filePath);
            return 0;
        }

        /// <summary>
        /// Releases the accessor.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
