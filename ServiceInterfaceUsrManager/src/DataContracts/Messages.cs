/*
 * Defines the serializable shapes the user-management service exchanges: users, organizations,
 * operational units, profiles, verticals, grouped extended properties and the bundle of login
 * defaults. Each type is a [DataContract] with auto-properties, so DataContractSerializer maps
 * each member to an XML element, and Order fixes the element's place on the wire. The types nest
 * Org → UnidOper and OrgUoProf → UnidOperProf → Profile, and User carries lists of Org and
 * Vertical. UserInfo is the only type with logic of its own: it pre-fills its four members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.UsrManager.DataContracts
{
    [DataContract]
    public class ExtProp
    {
        /// <summary>
        /// All three members share Order 0, so DataContractSerializer writes them alphabetically
        /// within that order: GrpDescription, GrpId, ItemCollection. Renaming a member can
        /// therefore move it on the wire.
        /// </summary>
        [DataMember(Order = 0)]
        public string GrpDescription { get; set; }
        [DataMember(Order = 0)]
        public string GrpId { get; set; }
        [DataMember(Order = 0)]
        public List<Item> ItemCollection { get; set; }
    }

    [DataContract]
    public class Item
    {
        /// <summary>
        /// Orders 0 to 2 put ItemDescription, ItemId and ItemValue on the wire in that sequence.
        /// Changing these numbers changes the element order that peers must match.
        /// </summary>
        [DataMember(Order=0)]
        public string ItemDescription { get; set; }
        [DataMember(Order = 1)]
        public string ItemId { get; set; }
        [DataMember(Order=2)]
        public String ItemValue { get; set; }
    }

    [DataContract]
    public class Language
    {
        [DataMember(Order = 0)]
        public string LanguageId { get; set; }
    }

    [DataContract]
    public class OrgUoProf
    {
        [DataMember(Order = 0)]
        public string OrgId { get; set; }
        
        [DataMember(Order = 1)]
        public string OrgDescription { get; set; }
        
        [DataMember(Order = 2)]
        public List<UnidOperProf> UnidOperProfiles { get; set;}

    }

    [DataContract]
    public class Org
    {
        [DataMember(Order = 0)]
        public string OrgId { get; set; }
        
        [DataMember(Order = 1)]
        public string OrgDescription { get; set; }
        
        [DataMember(Order = 2)]
        public string UsrIdParent { get; set; }
        
        [DataMember(Order = 3)]
        public List<UnidOper> oListUnidOper { get; set; }
    }

    /// <summary>
    /// No member sets Order, so the serializer writes them alphabetically: Default, Description,
    /// Id. Default is a non-nullable bool, so an unset value is serialized as false.
    /// </summary>
    [DataContract]
    public class Profile
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool Default { get; set; }
    }
    
    [DataContract]
    public class UnidOperProf
    {
        [DataMember(Order = 0)]
        public string UoDescription { get; set; }
        
        [DataMember(Order = 1)]
        public string UoId { get; set; }
        
        [DataMember(Order = 2)]
        public List<Profile> Profiles { get; set; }
    }
    
    [DataContract]
    public class UnidOper
    {
        [DataMember(Order = 0)]
        public string UoDescription { get; set; }
        
        [DataMember(Order = 1)]
        public string UoId { get; set; }

    }
    
    [DataContract]
    public class UnidOperOrg
    {
        [DataMember(Order = 0)]
        public string UoDescription { get; set; }
        
        [DataMember(Order = 1)]
        public string UoId { get; set; }
        
        [DataMember(Order = 2)]
        public string OrgUoDescription { get; set; }
    }

    [DataContract]
    public class User
    {
        /// <summary>
        /// The DateTime members are value types and can never be null. An unset one goes out as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember(Order = 0)]
        public DateTime UsrDate { get; set; }
        [DataMember(Order = 1)]
        public DateTime UsrDateUtc { get; set; }
        /// <summary>
        /// UsrDefinition and UsrPicture are byte arrays, which DataContractSerializer writes as
        /// base64 text. Either may be null.
        /// </summary>
        [DataMember(Order = 2)]
        public Byte[] UsrDefinition { get; set; }
        [DataMember(Order = 3)]
        public String UsrEMail { get; set; }
        [DataMember(Order = 4)]
        public String UsrFirstName { get; set; }
        [DataMember(Order = 5)]
        public string UsrGender { get; set; }
        [DataMember(Order = 6)]
        public String UsrId { get; set; }
        [DataMember(Order = 7)]
        public String UsrLastName { get; set; }
        [DataMember(Order = 8)]
        public DateTime UsrLastUpdate { get; set; }
        [DataMember(Order = 9)]
        public DateTime UsrLastUpdateUtc { get; set; }
        [DataMember(Order = 10)]
        public String UsrPicContentType { get; set; }
        [DataMember(Order = 11)]
        public byte[] UsrPicture { get; set; }
        [DataMember(Order = 12)]
        public String UsrPwd { get; set; }
        /// <summary>
        /// oListOrg nests whole Org objects, each carrying its own UnidOper list, so a User can
        /// grow large on the wire.
        /// </summary>
        [DataMember(Order = 13)]
        public List<Org> oListOrg { get; set; }
        [DataMember(Order = 14)]
        public List<Vertical> ListVertical { get; set; }
        [DataMember(Order = 15)]
        public string UsrValidate { get; set; }
    }

    /// <summary>
    /// Backing fields let the constructor pre-create every member. DataContractSerializer does not
    /// run constructors when it deserializes. On the receiving side, a member that is absent from
    /// the message therefore stays null despite this setup.
    /// </summary>
    [DataContract]
    public class UserInfo
    {

        Profile m_DefaultProfile;
        [DataMember]
        public Profile DefaultProfile
        {
            get { return m_DefaultProfile; }
            set { m_DefaultProfile = value; }
        }

        UnidOper m_DefaultOperationalUnit;
        [DataMember]
        public UnidOper DefaultOperationalUnit
        {
            get { return m_DefaultOperationalUnit; }
            set { m_DefaultOperationalUnit = value; }
        }

        Org m_DefaultOrganization;
        [DataMember]
        public Org DefaultOrganization
        {
            get { return m_DefaultOrganization; }
            set { m_DefaultOrganization = value; }
        }

        Language m_DefaultLanguage;
        [DataMember]
        public Language DefaultLanguage
        {
            get { return m_DefaultLanguage; }
            set { m_DefaultLanguage = value; }
        }

        /// <summary>
        /// Each default starts as an empty object whose strings and lists are null. Sender code can
        /// therefore write, for example, DefaultProfile.Id = "x" without first checking
        /// DefaultProfile for null.
        /// </summary>
        public UserInfo()
        {
            m_DefaultProfile = new Profile();
            m_DefaultOperationalUnit = new UnidOper();
            m_DefaultOrganization = new Org();
            m_DefaultLanguage = new Language();
        }
        
    }

    [DataContract]
    public class Vertical
    {
        [DataMember(Order = 0)]
        public string Description { get; set; }
        [DataMember(Order = 1)]
        public string Id { get; set; }
        [DataMember(Order = 2)]
        public string UserType { get; set; }
        [DataMember(Order = 3)]
        public string UserSecondaryProfile { get; set; }
        [DataMember(Order = 4)]
        public string Name { get; set; }

    }
}
