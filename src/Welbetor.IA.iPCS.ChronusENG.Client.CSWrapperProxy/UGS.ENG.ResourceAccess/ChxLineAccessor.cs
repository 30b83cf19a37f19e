/*
 * Reads the controllers attached to one line from UGS. The incoming ChxLine is copied field by
 * field into a UGS Line model, and the UGS accessor reads that line's controllers for the session
 * key. Each result is copied back as a ChxController holding only its name, type and description.
 * The accessor is created on the first call and reused, and exceptions are logged rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors;
using CU = Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Provide java proxy the accessor for reading line.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxLineAccessor : IChxLineAccessor
    {
        /// <summary>
        /// Private field for line accessor
        /// </summary>
        private ILineAccessor lineAccessor;

        /// <summary>
        /// Read Controller from UGS
        /// </summary>
        /// <param name="line">The line whose controllers are read</param>
        /// <param name="sessionKey">sessionkey from UGS</param>
        /// <returns>List of controller</returns>
        public List<ChxController> ReadControllers(ChxLine line, string sessionKey)
        {
            // Stays null if anything throws before the list is created, which is how callers see a
            // failure.
            List<ChxController> controllerList = null;

            try
            {
                if (this.lineAccessor == null)
                {
                    this.lineAccessor = new LineAccessor();
                }

                // Only the line's ID comes from the input here, and the other constructor values
                // are fixed. The line type, TCP addresses and serial devices are copied in the
                // statements that follow.
                var culine = new Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel.Line(line.ID, 1, 2, Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel.DataState.Invalid);
                culine.LineType = line.LineType;
                culine.Line1TCPAddress = line.Line1TCPAddress;
                culine.Line2TCPAddress = line.Line2TCPAddress;
                culine.Line1SerialDevice = line.Line1SerialDevice;
                culine.Line2SerialDevice = line.Line2SerialDevice;

                var controllers = this.lineAccessor.ReadControllers(culine, sessionKey);
                controllerList = new List<ChxController>();

                // If the accessor returns null, the method returns an empty list, not null.
                if (controllers != null)
                {
                    foreach (var controller in controllers)
                    {
                        var newController = new ChxController();
                        newController.Name = controller.Name;
                        newController.ControllerType = controller.ControllerType;
                        newController.Description = controller.Description;
                        controllerList.Add(newController);
                    }
                }
            }
            catch (Exception ex)
            {
                // controllerList is not reset here, so an exception thrown while copying returns
                // the controllers copied so far.
                LoggingManager.Instance.LogMessage("Error when reading controllers from UGS db.", MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
            }

            return controllerList;
        }
    }
}
