using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Resources;
using Microsoft.Win32;

using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// The Chronus side CAMSAlarmBuilder which imports CAMSAlarm from csv files.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxCAMSAlarmBuilder : IChxCAMSAlarmBuilder
    {
        /// <summary>
        /// The error message prefix.
        /// </summary>
        private const string errorPrefix = "Error:";

        /// <summary>
        /// The property name of registry key of CENTUM VP's project list.
        /// </summary>
        private const string RegSubKeyEngProjectList = @"SOFTWARE\WELBETOR\CS3K\ENG\Project List";

        /// <summary>
        /// The property name of registry key of CENTUM VP's project path.
        /// </summary>
        private const string ProjectPath = "Path";

        /// <summary>
        /// CAMSAlarm OLE Interface assembly file name.
        /// </summary>
        private const string camsAlmBuilderOLEInterfaceAssembly = "Welbetor.IA.iPCS.CENTUMVP.ENG.CAMS.CAMSAlmOleInterface.dll";

        /// <summary>
        /// CAMSALarm edf file's relative path.
        /// </summary>
        private const string camsAlmBuilderEdfRelativePath = "Common\\CAMS_for_HIS\\CAMSAlm.edf";

        /// <summary>
        /// The registry key of the CENTUM VP's common configuration.
        /// </summary>
        private const string RegSubKeyCommon = @"SOFTWARE\WELBETOR\CS3K\COMMON";

        /// <summary>
        /// The property name of CENTUM VP's program folder.
        /// </summary>
        private const string ProgramFolder = "PROGRAMFOLDER";

        /// <summary>
        /// CAMSAlarm Builder OLE type.
        /// </summary>
        private Type camsAlmBuilderOLEType;

        /// <summary>
        /// CAMSAlarm Builder OLE Interface type.
        /// </summary>
        private Type camsAlmBuilderOLEInterfaceType;

        /// <summary>
        /// CAMSAlarm Builder OLE instance.
        /// </summary>
        private object camsAlmBuilderOLEInterfaceInstance;


        /// <summary>
        /// The dictionary of cached method information. Use method name as dictionary key.
        /// </summary>
        private IDictionary<string, MethodInfo> cachedMethodInfos = new Dictionary<string, MethodInfo>();


        /// <summary>
        /// Initializes a new instance of the <see cref="ChxCAMSAlarmBuilder"/> class.
        /// </summary>
        public ChxCAMSAlarmBuilder()
        {
            // If the COMMON key is missing the folder is empty and the file name alone is resolved
            // from the current directory; if the key exists without the value, the null makes
            // Path.Combine throw ArgumentNullException.
            Assembly assembly = Assembly.LoadFrom(Path.Combine(GetCENTUMVPProgramFolderPath(), camsAlmBuilderOLEInterfaceAssembly));
            Module module = assembly.GetModule(camsAlmBuilderOLEInterfaceAssembly);
            // Module.GetType returns null for an unknown name, so a wrong type name shows up only
            // later, when Import uses the type.
            this.camsAlmBuilderOLEType = module.GetType("Welbetor.IA.iPCS.CENTUMVP.ENG.CAMS.CAMSAlmOLEInterface.CAMSAlmOleInterface");
            this.camsAlmBuilderOLEInterfaceType = module.GetType("Welbetor.IA.iPCS.CENTUMVP.ENG.CAMS.CAMSAlmOLEInterface.ICAMSAlmOleInterface");
        }

        /// <summary>
        /// Imports the CAMSAlarms from csv files.
        /// </summary>
        /// <param name="vpProjectName">The target VP project name.</param>
        /// <param name="folder">The source folder.</param>
        /// <returns>The result of the CAMSAlarms import.</returns>
        public CAMSAlarmsImportResult Import(string vpProjectName, string folder)
        {
            // Empty strings are rejected with ArgumentNullException as well, not only null.
            if (string.IsNullOrEmpty(vpProjectName))
            {
                throw new ArgumentNullException("vpProjectName");
            }

            if (string.IsNullOrEmpty(folder))
            {
                throw new ArgumentNullException("folder");
            }

            var result = new CAMSAlarmsImportResult()
            {
                IsSuccessful = true,
                ErrorMessage = string.Empty
            };
            // Set only after O_Open succeeds, so the catch block calls O_CloseBuilder only for a
            // builder that was actually opened.
            bool opened = false;

            try
            {
                // Each Import creates a new OLE instance and replaces the one from the previous
                // call in the shared field.
                this.camsAlmBuilderOLEInterfaceInstance = Activator.CreateInstance(this.camsAlmBuilderOLEType);
                LoggingManager.Instance.LogMessage("Start to import CAMS Alarms.", MessageLevel.Info);

                // When O_SetProjectName or O_Open returns false nothing throws; control falls to
                // the end and returns IsSuccessful false with an empty ErrorMessage.
                if (this.Invoke<bool>(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_SetProjectName", vpProjectName))
                {
                    LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "Set project name: {0}.", vpProjectName), MessageLevel.Info);
                    string filePath = Path.Combine(this.GetVPProjectPath(vpProjectName), camsAlmBuilderEdfRelativePath);
                    if (this.Invoke<bool>(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_Open", filePath))
                    {
                        opened = true;
                        LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "Opened file: {0}.", filePath), MessageLevel.Info);

                        //// Set default value.
                        this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_SetBlankAsDefaultOption", true);
                        this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_SetForcePriorityValueOption", true);
                        this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_SetADOImportOption", true);

                        // Only the top folder is searched. With a three-letter extension pattern,
                        // GetFiles also matches longer extensions, e.g. "a.csvx".
                        string[] fileArray = Directory.GetFiles(folder, "*.csv");
                        foreach (string file in fileArray)
                        {
                            // Import CAMS data.
                            this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_Import", file);

                            // The error state is checked after every file; the first failure stops
                            // the loop, leaves later files unimported and skips the save.
                            if (this.HasErrorOccurred(out string errorMessage))
                            {
                                result.IsSuccessful = false;
                                result.ErrorMessage = errorMessage;
                                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "Failed to import CAMSAlarm. {0}", errorMessage), MessageLevel.Info);
                                break;
                            }
                        }

                        // The builder is saved only when every file imported without error.
                        if (result.IsSuccessful)
                        {
                            LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "Imported CAMSAlarm from {0}.", folder), MessageLevel.Info);

                            //// Save it...
                            if (!this.Invoke<bool>(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_Save"))
                            {
                                // The one-element array is passed as the argument list so the OLE
                                // method can fill objs[0]; reflection copies by-ref results back
                                // into the array.
                                object[] objs = new object[] { string.Empty };
                                this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_GetMsgWndText", objs);
                                result.IsSuccessful = false;
                                // Drops the upper-case prefix and newlines, e.g. "ERROR:Save
                                // failed\n" becomes "Save failed".
                                result.ErrorMessage = objs[0].ToString().Replace(errorPrefix.ToUpper(CultureInfo.InvariantCulture), string.Empty).Replace("\n", string.Empty);
                                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "Failed to save. {0}", result.ErrorMessage), MessageLevel.Info);
                            }
                            else
                            {
                                LoggingManager.Instance.LogMessage("Saved.", MessageLevel.Info);
                            }
                        }

                        // Reached after both a successful and a failed import or save, and this is
                        // the only return that can report IsSuccessful true.
                        this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_CloseBuilder");
                        LoggingManager.Instance.LogMessage("Closed CAMSAlarm Builder.", MessageLevel.Info);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.Instance.LogMessage(string.Format(CultureInfo.InvariantCulture, "Failed to import CAMSAlarms. {0}", ex), MessageLevel.Error);
                // Reflection wraps the OLE call's exception in TargetInvocationException;
                // GetBaseException gives the innermost message instead.
                result.ErrorMessage = ex.GetBaseException().Message;
                if (opened)
                {
                    // An exception thrown by this close escapes Import, since it runs inside the
                    // catch block.
                    this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_CloseBuilder");
                }
            }

            // Reached only on failure paths: a false project-name or open result, or an exception.
            result.IsSuccessful = false;
            return result;
        }

        /// <summary>
        /// Determines whether has error occurred.
        /// </summary>
        /// <param name="errorMessage">The error message if there is an error.</param>
        /// <returns>
        /// true if has error occurred, false if not.
        /// </returns>
        private bool HasErrorOccurred(out string errorMessage)
        {
            errorMessage = string.Empty;
            // Three slots for O_GetLastError's outputs; the initial values set the types passed
            // through reflection, and the message is read from slot 2.
            object[] objs = new object[] { 0, string.Empty, string.Empty };
            this.Invoke(this.camsAlmBuilderOLEInterfaceType, this.camsAlmBuilderOLEInterfaceInstance, "O_GetLastError", objs);

            // Only a message containing "Error:" with this exact casing counts as an error;
            // anything else is treated as success.
            if (objs.Length == 3 && objs[2].ToString().Contains(errorPrefix))
            {
                // Newlines are converted for display, e.g. "Error:A\nB" becomes two lines.
                errorMessage = objs[2].ToString().Replace("\n", Environment.NewLine);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the method information.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="methodName">Name of the method.</param>
        /// <returns>The method information.</returns>
        private MethodInfo GetMethodInfo(Type type, string methodName)
        {
            MethodInfo method;

            // The cache is keyed by method name alone, ignoring type; a name that is not found
            // caches null, and each later Invoke with it throws NullReferenceException.
            if (!this.cachedMethodInfos.TryGetValue(methodName, out method))
            {
                method = type.GetMethod(methodName);
                this.cachedMethodInfos.Add(methodName, method);
            }

            return method;
        }

        /// <summary>
        /// Invokes the specified method.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="type">The type.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="args">The argument array.</param>
        /// <returns>The result.</returns>
        private TResult Invoke<TResult>(Type type, object instance, string methodName, params object[] args)
        {
            // The cast unboxes, so the OLE method must return exactly TResult; a different value
            // type throws InvalidCastException.
            return (TResult)this.GetMethodInfo(type, methodName).Invoke(instance, args);
        }

        /// <summary>
        /// Invokes the specified method.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="args">The argument array.</param>
        private void Invoke(Type type, object instance, string methodName, params object[] args)
        {
            this.GetMethodInfo(type, methodName).Invoke(instance, args);
        }

        /// <summary>
        /// Gets the CENTUM VP program folder path.
        /// </summary>
        /// <returns>The CENTUM VP program folder path.</returns>
        private string GetCENTUMVPProgramFolderPath()
        {
            string vpProgramFolderPath = string.Empty;

            // The 32-bit registry view is opened, so on 64-bit Windows the value is read from the
            // WOW6432Node branch.
            using (RegistryKey localMachine32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (RegistryKey commonConfiguration = localMachine32.OpenSubKey(RegSubKeyCommon, false))
                {
                    if (commonConfiguration != null)
                    {
                        // as string yields null when the value is missing or is not a string.
                        vpProgramFolderPath = commonConfiguration.GetValue(ProgramFolder) as string;
                    }
                }
            }

            return vpProgramFolderPath;
        }

        /// <summary>
        /// Gets the VP project path.
        /// </summary>
        /// <param name="vpProjectName">Name of the vp project.</param>
        /// <returns>The VP project path.</returns>
        private string GetVPProjectPath(string vpProjectName)
        {
            using (RegistryKey localMachine32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (RegistryKey engProjectListRegistryKey = localMachine32.OpenSubKey(RegSubKeyEngProjectList, false))
                {
                    // A missing key gives null from OpenSubKey, and the next call then throws
                    // NullReferenceException; Import calls this inside its try, so it ends as a
                    // failed result.
                    using (var engProjectNameKey = engProjectListRegistryKey.OpenSubKey(vpProjectName))
                    {
                        return engProjectNameKey.GetValue(ProjectPath, null) as string;
                    }
                }
            }
        }
    }
}
