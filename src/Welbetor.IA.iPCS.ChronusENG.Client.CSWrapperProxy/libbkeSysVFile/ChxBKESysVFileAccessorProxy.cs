/*
 * Reads a station's FCSConst3 property set from system view files through the legacy
 * ChxBKESVFileFcsl wrapper and returns it as a service-contract result. The wrapper must be
 * initialised with the project, station and open mode before the property is read, and Exit is
 * called before the wrapper is disposed. A failure at either step stores the wrapper's code in
 * Result, logs an error naming the failed call, and leaves FcsConst3Property unassigned.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVFile;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVFile;
using System.Globalization;
using System.Reflection;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeSysVFile
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKESysVFileAccessorProxy : IChxBKESysVFileAccessor
    {
        /// <summary>
        /// Wrapper status code that means success; any other value is treated as an error code.
        /// </summary>
        const uint success = 0;
        /// <summary>
        /// Acquire a FCSConst3 outline.
        /// </summary>
        /// <param name="projectName">Target project name.</param>
        /// <param name="stationName">Regional information</param>
        /// <param name="openMode">it specifies an application method when opening a project.</param>
        /// <returns>Result.</returns>
        public FCSConst3PropertyResult GetFCSConst3Property(string projectName, string stationName, uint openMode = 1)
        {
            FCSConst3PropertyResult fCSConst3PropertyResult = new FCSConst3PropertyResult();
            using (ChxBKESVFileFcsl chxBKESVFileFcsl = new ChxBKESVFileFcsl())
            {
                // openMode is 1 when the caller omits it and is passed to Init unchanged.
                uint errorCode = chxBKESVFileFcsl.Init(projectName, stationName, openMode);
                if (errorCode != success)
                {
                    fCSConst3PropertyResult.Result = errorCode;
                    // On an Init failure the logged parameter text is the project and station
                    // joined by a comma, for example "P1, S1".
                    string actionTakenMessage = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + '.' + MethodInfo.GetCurrentMethod().ToString()
                                                            , "sVFileFcslAccessor.Init", projectName + ", " + stationName, errorCode);
                    LoggingManager.Instance.LogMessage(actionTakenMessage, MessageLevel.Error);
                }
                else
                {
                    Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVFile.ChxBKESVFcsConst3Property wrapperConst3Property;
                    // The property is read only after Init succeeds, and its code overwrites
                    // Result, so Result ends up 0 only when both steps succeed.
                    fCSConst3PropertyResult.Result = chxBKESVFileFcsl.GetFCSConst3Property(out wrapperConst3Property);
                    if (fCSConst3PropertyResult.Result == success)
                    {
                        Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVFile.ChxBKESVFcsConst3Property fCSConst3Property = new Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVFile.ChxBKESVFcsConst3Property();
                        // The five fields are copied one by one from the wrapper type into the
                        // contract type of the same name, so a field added to one type must be
                        // added here too.
                        fCSConst3Property.BlockActFlag = wrapperConst3Property.BlockActFlag;
                        fCSConst3Property.FcsExtOption = wrapperConst3Property.FcsExtOption;
                        fCSConst3Property.SystemCabinetHKU = wrapperConst3Property.SystemCabinetHKU;
                        fCSConst3Property.CalAlarm = wrapperConst3Property.CalAlarm;
                        fCSConst3Property.CommandLine = wrapperConst3Property.CommandLine;
                        fCSConst3PropertyResult.FcsConst3Property = fCSConst3Property;
                    }
                    else
                    {
                        // Uses the FailLegacyWrapper format, which takes no parameter text, unlike
                        // the Init failure log.
                        string actionTakenMessage = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapper, GetType().Name + '.' + MethodInfo.GetCurrentMethod().ToString(), "sVFileFcslAccessor.GetFCSConst3Property", fCSConst3PropertyResult.Result);
                        LoggingManager.Instance.LogMessage(actionTakenMessage, MessageLevel.Error);
                    }
                }
                // Exit is reached on both branches, including when Init failed, and before the
                // using block disposes the wrapper.
                chxBKESVFileFcsl.Exit();
            }
            return fCSConst3PropertyResult;
        }
    }
}
