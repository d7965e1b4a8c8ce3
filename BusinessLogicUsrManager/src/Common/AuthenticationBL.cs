using BusinessEntities.UsrManager.Security;
using BusinessLogic.Common.Exceptions;
using Dapper;
using ResourceAccess.Common;
using System;
using System.Data;

namespace BusinessLogic.Common
{
    /// <summary>
    /// This class implements the login of users.
    /// </summary>
    public class AuthenticationBL : BaseBL
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        public AuthenticationBL(string pszLanguageId)
            : base(pszLanguageId)
        {
        }

        /// <summary>
        /// Checks the user and password, records a new session and returns its token with the user's
        /// default language, organization, unit and profile. pszDomain is not used.
        /// </summary>
        public AuthenticatedUserInfoBE Login(string pUsrId, string pUsrPwd, string pszDomain, string pRemoteIP, string pToolId)
        {
            AuthenticatedUserInfoBE oUser = null;

            using (var connection = BaseDAC.GetConnection())
            {
                oUser = connection.QueryFirstOrDefault<AuthenticatedUserInfoBE>("[USR_SEC_Login]", new
                {
                    UsrId = pUsrId,
                    UsrPwd = pUsrPwd
                },
                commandType: CommandType.StoredProcedure);

                if (oUser == null)
                    throw new PermissionDeniedException(base.GetString("InvalidLogin"));

                oUser.Token = Guid.NewGuid().ToString();
                connection.Execute("[USR_SEC_SessionAdd]", new
                {
                    Token = oUser.Token,
                    UsrId = pUsrId,
                    ToolId = pToolId,
                    RemoteIP = pRemoteIP
                },
                commandType: CommandType.StoredProcedure);
            }
            return oUser;
        }
    }
}
