// Stand-in for CENTUM VP: the project lock. Writes <project folder>\project.lock naming the locking station, reads it
// to tell who holds the lock, and deletes it on Unlock.
using System;
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// A project lock of CENTUM VP.
    /// </summary>
    public class ChxBKECHGLock : IDisposable
    {
        /// <summary>
        /// The code of a refusal: the project is not registered.
        /// </summary>
        public const uint ProjectNotRegistered = 0x80060001;

        /// <summary>
        /// The code of a refusal: another station holds the lock.
        /// </summary>
        public const uint LockedByOther = 0x80060002;

        /// <summary>
        /// The code of an unlock without a lock.
        /// </summary>
        public const uint NotLocked = 0x80060003;

        /// <summary>
        /// The lock file this lock took; null when it holds none.
        /// </summary>
        private string lockFile;

        /// <summary>
        /// Locks the project for the station; when another holds it, non-zero with the holder in lockedStation.
        /// </summary>
        public uint LockProject(string projectName, string stationName, uint backupMode, uint messageFlag, out string lockedStation)
        {
            lockedStation = string.Empty;
            string folder = StandIn.ProjectFolder(projectName);
            if (folder == null)
            {
                return ProjectNotRegistered;
            }

            string path = Path.Combine(folder, "project.lock");
            if (path == this.lockFile)
            {
                return 0;
            }

            try
            {
                using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.CreateNew)))
                {
                    writer.Write(stationName);
                }
            }
            catch (IOException) when (File.Exists(path))
            {
                lockedStation = File.ReadAllText(path);
                return LockedByOther;
            }

            this.lockFile = path;
            return 0;
        }

        /// <summary>
        /// Releases the lock this lock took.
        /// </summary>
        public uint Unlock()
        {
            if (this.lockFile == null)
            {
                return NotLocked;
            }

            File.Delete(this.lockFile);
            this.lockFile = null;
            return 0;
        }

        /// <summary>
        /// Releases nothing; Unlock releases the lock.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
