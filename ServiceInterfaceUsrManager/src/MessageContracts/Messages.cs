/*
 * Declares the WCF message contracts, one request/response pair per region, that the
 * user-management operations send and receive. Requests derive from AuthenticatedRequestBase,
 * except LoginRequest, which derives from RequestBase. All responses derive from ResponseBase.
 * MessageBodyMember Order fixes the sequence of body elements, and the payloads reuse the data
 * contracts such as User, Org and Profile. Every class overrides GetDescripcion from its base, and
 * some responses return a fixed label from it.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.UsrManager.DataContracts;


namespace ServiceInterface.UsrManager.MessageContracts
{
    #region AddPropUsrGetOne
    /// <summary>
    /// Picks one extended property by GroupId and ItemId. ProfId appears here as on every
    /// authenticated request except GetUosOrgRequest, and pUsrId names the user whose value is
    /// read.
    /// </summary>
    [MessageContract]
    public class AddPropsGetByUserRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string GroupId { get; set; }
        [MessageBodyMember(Order = 2)]
        public string ItemId { get; set; }
        [MessageBodyMember(Order = 3)]
        public string pUsrId { get; set; }
        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    [MessageContract]
    public class AddPropsGetByUserResponse: ResponseBase
    {
        /// <summary>
        /// Carries only the property's value as text, not its group or item ids. The caller has to
        /// keep the ids it sent in order to match the reply.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public string AddPropValue { get; set; }

        public override string GetDescripcion()
        {
            return "AddPropUsrGetOne response";
        }
    }
    #endregion

    #region AddPropsProfRequest
    [MessageContract]
    public class AddPropsProfRequest: AuthenticatedRequestBase
    {
        /// <summary>
        /// A list of ExtProp groups, each holding its own Item list, so one request can carry
        /// values for several groups at once. ModeEdit is a free string whose values are not
        /// restricted by this contract.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public List<ExtProp> ListExtProp { get; set; }
        [MessageBodyMember(Order = 1)]
        public string ProfId { get; set; }
        [MessageBodyMember(Order = 2)]
        public string pUsrId { get; set; }
        [MessageBodyMember(Order = 3)]
        public string ModeEdit  { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// The same response type is returned by both AddPropsSetByProf and AddPropsSetByUser. Result
    /// is a plain bool with no detail about individual items.
    /// </summary>
    [MessageContract]
    public class AddPropsProfResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }

        public override string GetDescripcion()
        {
            return "AddUsr response";
        }
    }
    #endregion

    #region AddUsrRequest
    [MessageContract]
    public class AddUsrRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public User User { get; set; }
        [MessageBodyMember(Order = 1)]
        public string ProfId { get; set; }
        /// <summary>
        /// Verticals travels as its own body element at Order 2, separate from the ListVertical
        /// member nested inside User.
        /// </summary>
        [MessageBodyMember(Order = 2)]
        public List<Vertical> Verticals { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    [MessageContract]
    public class AddUsrResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }

        public override string GetDescripcion()
        {
            return "AddUsr response";
        }
    }
    #endregion

    #region GetOrgUoProfRequest
    [MessageContract]
    public class GetOrgUoProfRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string pUsrId { get; set; }
        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Returns a three-level tree: each OrgUoProf lists UnidOperProf entries, and each of those
    /// lists Profile entries, whose Default flag marks one profile.
    /// </summary>
    [MessageContract]
    public class GetOrgUoProfResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<OrgUoProf> ListOrgUoProf{ get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region GetOneUsrRequest
    [MessageContract]
    public class GetOneUsrRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        /// <summary>
        /// UserId selects a single user, and the matching response carries one User rather than a
        /// list.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public string UserId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    [MessageContract]
    public class GetOneUsrResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public User User { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region GetUserByProfRequest
    [MessageContract]
    public class GetUserByProfRequest: AuthenticatedRequestBase 
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }


    [MessageContract]
    public class GetUserByProfResponse: ResponseBase
    {
        /// <summary>
        /// A list of full User objects, each of which may carry picture bytes and nested Org lists,
        /// so the message grows with every user returned.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public List<User> Users { get; set; }
        

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region UsrSetLoginDefaultRequest
    /// <summary>
    /// Carries both ProfId at Order 0 and a separate pProfId at Order 3, together with org, unit
    /// and user ids. They are distinct body elements, so renaming or merging them changes the
    /// contract.
    /// </summary>
    [MessageContract]
    public class UsrSetLoginDefaultRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string pOrgId { get; set; }
        [MessageBodyMember(Order = 2)]
        public string pUoId { get; set; }
        [MessageBodyMember(Order = 3)]
        public string pProfId { get; set; }
        [MessageBodyMember(Order = 4)]
        public string pUsrId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class UsrSetLoginDefaultResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }

        public override string GetDescripcion()
        {
            return "UsrSetLoginDefault response";
        }
    }

    #endregion

    #region AddUsrToUoByOrg

    [MessageContract]
    public class AddUsrToUoResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }

        public override string GetDescripcion()
        {
            return "AddUsrToUo response";
        }
    }

    /// <summary>
    /// Activo is a non-nullable bool, so an unset value goes out as false. UsrIdUo is the user id
    /// field for this request; it has no pUsrId.
    /// </summary>
    [MessageContract]
    public class AddUsrToUoRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string OrgId { get; set; }
        [MessageBodyMember(Order = 2)]
        public string UoId { get; set; }
        [MessageBodyMember(Order = 3)]
        public string UsrIdUo { get; set; }
        [MessageBodyMember(Order = 4)]
        public bool Activo { get; set; }
        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region AddUserToProfVertical

    /// <summary>
    /// All four lists are List&lt;User&gt;, including AssignedVerticals and UnAssignedVerticals, so
    /// vertical entries reach the wire only through each User's ListVertical. UsrProfId is a second
    /// profile id, separate from ProfId.
    /// </summary>
    [MessageContract]
    public class AddUsrToProfVertRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        
        
        [MessageBodyMember(Order = 1)]
        public List<User> UnAssignedUsers { get; set; }

        [MessageBodyMember(Order = 2)]
        public List<User> AssignedUsers { get; set; }

        [MessageBodyMember(Order = 3)]
        public List<User> AssignedVerticals { get; set; }


        [MessageBodyMember(Order = 4)]
        public List<User> UnAssignedVerticals { get; set; }

        [MessageBodyMember(Order = 5)]
        public String UsrProfId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class AddUsrToProfVertResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }

        public override string GetDescripcion()
        {
            return "AddUsr response";
        }
    }
    #endregion

    #region Get Organization, Operational Unit and Profile
    /// <summary>
    /// GetOrgRequest, GetUoRequest and GetProfRequest build on one another: GetOrgRequest carries
    /// ProfId only, GetUoRequest adds OrgId, and GetProfRequest adds UoId.
    /// </summary>
    [MessageContract]
    public class GetProfRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string OrgId { get; set; }
        [MessageBodyMember(Order = 2)]
        public string UoId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class GetUoRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string OrgId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The only authenticated request here without ProfId; it carries just OrgId.
    /// </summary>
    [MessageContract]
    public class GetUosOrgRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string OrgId { get; set; }
        
        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class GetOrgRequest: AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class GetProfResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<Profile> Profs { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    
    [MessageContract]
    public class GetUoResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<UnidOper> Uos { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class GetUoOrgResponse : ResponseBase
    {
        /// <summary>
        /// Unlike GetUoResponse, its items are UnidOperOrg, which add OrgUoDescription to each
        /// unit's id and description.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public List<UnidOperOrg> Uos { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class GetUsrRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string ProfId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    [MessageContract]
    public class GetOrgResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<Org> Orgs { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    [MessageContract]
    public class GetUsrResponse: ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<User> Users { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region LoginRequest
    /// <summary>
    /// The only request here built on RequestBase rather than AuthenticatedRequestBase. The
    /// password travels as a plain string body member.
    /// </summary>
    [MessageContract]
    public class LoginRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string UsrPwd { get; set; }

        [MessageBodyMember(Order = 0)]
        public string ToolId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region LoginResponse
    [MessageContract]
    public class LoginResponse: ResponseBase
    {
        /// <summary>
        /// SessionToken is returned as a string. The User member beside it bundles the default
        /// profile, operational unit, organization and language.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public string SessionToken { get; set; }

        UserInfo m_User;

        [MessageBodyMember(Order = 1)]
        public UserInfo User
        {
            get { return m_User; }
            set { m_User = value; }
        }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Pre-creates User, whose own constructor pre-creates its four defaults. Sender code can
        /// therefore fill, for example, User.DefaultLanguage.LanguageId on a new LoginResponse
        /// without null checks.
        /// </summary>
        public LoginResponse()
        {
            m_User = new UserInfo();
        }

    }
    #endregion

    #region UsrDeleteRequest
    [MessageContract]
    public class UsrDeleteRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string pUsrId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string ProfId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class UsrDeleteResponse: ResponseBase
    {
        /// <summary>
        /// A bool is the only feedback; no data about the removed user comes back.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }

        public override string GetDescripcion()
        {
            return "UsrDelete response";
        }
    }
    #endregion

    #region UsrUpdateRequest
    [MessageContract]
    public class UsrUpdateRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public User User { get; set; }

        [MessageBodyMember(Order = 1)]
        public string ProfId { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }

    [MessageContract]
    public class UsrUpdateResponse: ResponseBase
    {
        /// <summary>
        /// Unlike the bool results of the add and delete responses, the update response carries a
        /// whole User object.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public User User { get; set; }

        public override string GetDescripcion()
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
