/*
 * Declares the WCF service contract for user management: nineteen operations, each taking one
 * message contract request and returning one response from the MessageContracts namespace. Because
 * message contracts are used, the request and response classes fix the SOAP body layout. An
 * operation's inputs or outputs can only change by changing those classes.
 */
using System.ServiceModel;
using ServiceInterface.UsrManager.MessageContracts;

namespace ServiceInterface.UsrManager.ServiceContracts
{
    [ServiceContract]
    public interface IUsrManagerService
    {
        [OperationContract]
        LoginResponse Login(LoginRequest request);

		[OperationContract]
		AddUsrResponse UsrAdd(AddUsrRequest request);

		[OperationContract]
		UsrDeleteResponse UsrDelete(UsrDeleteRequest request);

		[OperationContract]
		UsrUpdateResponse UsrUpdateProperties(UsrUpdateRequest request);

        [OperationContract]
        UsrSetLoginDefaultResponse UsrSetLoginDefault(UsrSetLoginDefaultRequest request);

		[OperationContract]
		GetUsrResponse GetUsrs(GetUsrRequest request);

		[OperationContract]
		GetOneUsrResponse GetOneUser(GetOneUsrRequest request);

		[OperationContract]
		GetOrgResponse GetOrgs(GetOrgRequest request);

		/// <summary>
		/// GetUos and GetUosByOrg share both GetUoRequest and GetUoResponse, so a client tells them
		/// apart only by operation name.
		/// </summary>
		[OperationContract]
		GetUoResponse GetUos(GetUoRequest request);

		[OperationContract]
		GetUoResponse GetUosByOrg(GetUoRequest request);

		/// <summary>
		/// Differs from GetUosByOrg: it takes GetUosOrgRequest, which has no ProfId, and returns
		/// UnidOperOrg items.
		/// </summary>
		[OperationContract]
		GetUoOrgResponse GetUosOrg(GetUosOrgRequest request);

		[OperationContract]
		GetProfResponse GetProfsByOrgUo(GetProfRequest request);

        [OperationContract]
        GetOrgUoProfResponse GetOrgUoProfByUser(GetOrgUoProfRequest request);
        
        [OperationContract]
        AddUsrToProfVertResponse UsersAddToProfileVertical(AddUsrToProfVertRequest request);

        [OperationContract]
        AddUsrToUoResponse UserAddToUoByOrg(AddUsrToUoRequest request);

        /// <summary>
        /// AddPropsSetByProf and AddPropsSetByUser use the same request and response types; only
        /// the operation name separates them.
        /// </summary>
        [OperationContract]
        AddPropsProfResponse AddPropsSetByProf(AddPropsProfRequest request);


        [OperationContract]
        AddPropsProfResponse AddPropsSetByUser(AddPropsProfRequest request);

        [OperationContract]
        GetUserByProfResponse GetUserByProf(GetUserByProfRequest request);

        [OperationContract]
        AddPropsGetByUserResponse AddPropsGetByUser(AddPropsGetByUserRequest request);
    }
}
