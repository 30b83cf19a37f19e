using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtCtlDrw
{
    /// <summary>
    /// Result of an assignment: the APM communication modules used.
    /// </summary>
    [DataContract]
    public class AssignDetail
    {
        [DataMember] public bool Result { get; set; }
        [DataMember] public string ApmComMsg { get; set; }
        [DataMember] public string Info { get; set; }
    }

    /// <summary>
    /// The drawing number and application GUID of the last assignment.
    /// </summary>
    [DataContract]
    public class AssignResult
    {
        [DataMember] public bool Result { get; set; }
        [DataMember] public string ApmGUID { get; set; }
        [DataMember] public string DrawingNum { get; set; }
    }
}
