/*
 * Declares a WCF contract that reads three lookup tables (engineering units, switch labels and
 * user groups) from an FCS reference path. Each call takes the same path and two flags for
 * exclusive and read-only access. Each call returns its own wrapper, which pairs a uint result
 * code with a list of rows. Every row type holds an integer id and one or more strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda
{
    /// <summary>
    /// Reads the FCS reference lists.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEEdaRefCom
    {
        /// <summary>
        /// The three operations share one argument shape, so a change to the flags should be made
        /// to all three signatures alike.
        /// </summary>
        [OperationContract]
        EngUnitListResult GetEngUnitList(string fcsReferencePath, bool isExclusive, bool isReadOnly);

        [OperationContract]
        SwitchLabelListResult GetSwitchLabelList(string fcsReferencePath, bool isExclusive, bool isReadOnly);

        [OperationContract]
        UserGroupListResult GetUserGroupTblList(string fcsReferencePath, bool isExclusive, bool isReadOnly);
    }

    /// <summary>
    /// Engineering units.
    /// </summary>
    [DataContract]
    public class EngUnitListResult
    {
        /// <summary>
        /// The list starts empty rather than null when the object is built in code. The
        /// DataContractSerializer does not run constructors, so a deserialized instance takes the
        /// list only from the message.
        /// </summary>
        public EngUnitListResult()
        {
            EngUnitList = new List<ChxBKEUnitTbl>();
        }

        /// <summary>
        /// With no Name given in DataMember, the property name is the serialized member name, so
        /// renaming a property changes the wire contract.
        /// </summary>
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<ChxBKEUnitTbl> EngUnitList { get; set; }
    }

    /// <summary>
    /// Engineering unit.
    /// </summary>
    [DataContract]
    public class ChxBKEUnitTbl
    {
        [DataMember]
        public int UnitId { get; set; }

        [DataMember]
        public string Unit { get; set; }
    }

    /// <summary>
    /// Switch labels.
    /// </summary>
    [DataContract]
    public class SwitchLabelListResult
    {
        /// <summary>
        /// Same empty-list start as the engineering unit wrapper, and the same deserialization
        /// caveat.
        /// </summary>
        public SwitchLabelListResult()
        {
            LabelList = new List<ChxBKELabelTbl>();
        }

        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<ChxBKELabelTbl> LabelList { get; set; }
    }

    /// <summary>
    /// Switch label.
    /// </summary>
    [DataContract]
    public class ChxBKELabelTbl
    {
        [DataMember]
        public int LabelId { get; set; }

        [DataMember]
        public string Label1 { get; set; }

        [DataMember]
        public string Label2 { get; set; }

        [DataMember]
        public string Label3 { get; set; }

        [DataMember]
        public string Label4 { get; set; }
    }

    /// <summary>
    /// User groups.
    /// </summary>
    [DataContract]
    public class UserGroupListResult
    {
        public UserGroupListResult()
        {
            UserGroupList = new List<ChxBKEUserGroupTbl>();
        }

        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<ChxBKEUserGroupTbl> UserGroupList { get; set; }
    }

    /// <summary>
    /// User group.
    /// </summary>
    [DataContract]
    public class ChxBKEUserGroupTbl
    {
        /// <summary>
        /// The suffix is spelled ID here, unlike UnitId and LabelId. Because the name is
        /// serialized, it must stay as is to match the other side.
        /// </summary>
        [DataMember]
        public int UserGroupID { get; set; }

        [DataMember]
        public string UserGroupName { get; set; }
    }
}
