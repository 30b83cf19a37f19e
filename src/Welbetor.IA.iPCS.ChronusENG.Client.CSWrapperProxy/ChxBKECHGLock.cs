using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// Provides necessary service related to project lock.
    /// </summary> 
    [ServiceBehavior(
InstanceContextMode = InstanceContextMode.PerSession,
ConcurrencyMode = ConcurrencyMode.Single)]
    public class ChxBKECHGLock : IChxBKECHGLock, IDisposable
    {
        /// <summary>
        /// The locked projectes
        /// </summary>
        IDictionary<string, CSWrapper.ChxBKECHGLock> lockedProjects;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChxBKECHGLock" /> class.
        /// </summary>
        public ChxBKECHGLock()
        {
            // Holds one CSWrapper lock per project name. Each lock is created on first use and
            // reused for the rest of the session.
            lockedProjects = new Dictionary<string, CSWrapper.ChxBKECHGLock>();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ChxBKECHGLock" /> class.
        /// </summary>
        ~ChxBKECHGLock()
        {
            // The finalizer passes false, so projects are unlocked only by an explicit Dispose.
            Dispose(false);
        }

        /// <summary>
        /// Locks the project.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="stationName">Name of the station.</param>
        /// <param name="backupMode">The backup mode. ( 0: automatic mode, 1 : manual mode )</param>
        /// <param name="messageFlag">The message flag.</param>
        /// <param name="lockedStation">The locked station if lock failed.</param>
        /// <returns>The result of locking the project.</returns>
        public uint LockProject(string projectName, string stationName, uint backupMode, uint messageFlag, out string lockedStation)
        {
            CSWrapper.ChxBKECHGLock projectLock = null;
            // A null projectName makes the dictionary throw ArgumentNullException.
            lockedProjects.TryGetValue(projectName, out projectLock);

            if (projectLock == null)
            {
                projectLock = new CSWrapper.ChxBKECHGLock();
                // The entry is added before LockProject is called, so it stays even if locking
                // fails. Dispose later calls Unlock on it.
                lockedProjects.Add(projectName, projectLock);
            }

            return projectLock.LockProject(projectName, stationName, backupMode, messageFlag, out lockedStation);
        }

        /// <summary>
        /// Unlocks the project.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>The result of unlocking the project.</returns>
        public uint Unlock(string projectName)
        {
            CSWrapper.ChxBKECHGLock projectLock = null;
            lockedProjects.TryGetValue(projectName, out projectLock);

            if (projectLock == null)
            {
                // If this session never tried to lock the project, 0 is returned and the wrapper
                // is not called.
                return 0;
            }

            // The entry is kept after unlocking, so a later LockProject reuses the same lock
            // object.
            return projectLock.Unlock();
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does the dispose.
        /// </summary>
        /// <param name="disposing">If true ,Real disposes will occur. Otherwise, do nothing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The keys are copied first, because removing entries while enumerating the
                // dictionary would throw.
                List<string> keys = new List<string>(lockedProjects.Keys);
                foreach (string name in keys)
                {
                    var projectLock = lockedProjects[name];
                    if (projectLock != null)
                    {
                        projectLock.Unlock();
                        projectLock.Dispose();
                    }
                    lockedProjects.Remove(name);
                }
                // After this, lockedProjects is null, so any later call on this instance
                // dereferences null.
                lockedProjects = null;
            }
        }
    }
}
