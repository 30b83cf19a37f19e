// Stand-in for CENTUM VP: the CAMS alarm builder's OLE interface, which ChxCAMSAlarmBuilder calls by name through reflection.
namespace Welbetor.IA.iPCS.CENTUMVP.ENG.CAMS.CAMSAlmOLEInterface
{
    /// <summary>
    /// The CAMS alarm builder's OLE interface.
    /// </summary>
    public interface ICAMSAlmOleInterface
    {
        /// <summary>Sets the project; false when it is not registered.</summary>
        bool O_SetProjectName(string projectName);

        /// <summary>Opens a CAMSAlm.edf file; false when its folder is missing.</summary>
        bool O_Open(string filePath);

        /// <summary>Sets the blank-as-default option.</summary>
        void O_SetBlankAsDefaultOption(bool option);

        /// <summary>Sets the force-priority-value option.</summary>
        void O_SetForcePriorityValueOption(bool option);

        /// <summary>Sets the ADO import option.</summary>
        void O_SetADOImportOption(bool option);

        /// <summary>Imports the alarms of a csv file.</summary>
        void O_Import(string csvFile);

        /// <summary>Gets the last error.</summary>
        void O_GetLastError(ref int code, ref string source, ref string message);

        /// <summary>Saves the opened file; false when it can't.</summary>
        bool O_Save();

        /// <summary>Gets the message window's text.</summary>
        void O_GetMsgWndText(ref string text);

        /// <summary>Closes the builder.</summary>
        void O_CloseBuilder();
    }
}
