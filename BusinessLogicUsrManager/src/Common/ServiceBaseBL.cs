using BusinessEntities.Common;
using BusinessEntities.Common.Logs;
using BusinessLogic.Common.Exceptions;
using Dapper;
using ResourceAccess.Common;
using System.Data;
using System.Linq;

namespace BusinessLogic.Common
{
    /// <summary>
    /// This class implements the rules the service runs around every operation: language, session,
    /// operation state and activity log.
    /// </summary>
    public class ServiceBaseBL : BaseBL
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        public ServiceBaseBL(string pszLanguageId)
            : base(pszLanguageId)
        {
        }

        /// <summary>
        /// The request's language when given, else the user's, else pszDefaultLanguageId, else
        /// DEFAULT_LANGUAGE.
        /// </summary>
        public LanguageBE GetDefaultLanguage(string pUsrId, string pszDefaultLanguageId, string pszLanguageId)
        {
            string szLanguageId = pszLanguageId;

            if (string.IsNullOrEmpty(szLanguageId))
            {
                using (var connection = BaseDAC.GetConnection())
                {
                    szLanguageId = connection.QueryFirstOrDefault<string>("[USR_US_LanguageGetByUser]", new { UsrId = pUsrId },
                        commandType: CommandType.StoredProcedure);
                }
            }
            if (string.IsNullOrEmpty(szLanguageId))
                szLanguageId = pszDefaultLanguageId ?? DEFAULT_LANGUAGE;

            return new LanguageBE { LanguageId = szLanguageId };
        }

        /// <summary>
        /// Refuses a token that Login did not issue to the user, with a message in the language
        /// GetDefaultLanguage resolves from LanguageId (the request's) and the user.
        /// </summary>
        public void ValidateSession(string pUsrId, string pSessionToken)
        {
            using (var connection = BaseDAC.GetConnection())
            {
                if (!connection.Query("[USR_SEC_SessionGet]", new { Token = pSessionToken, UsrId = pUsrId },
                        commandType: CommandType.StoredProcedure).Any())
                {
                    LanguageId = GetDefaultLanguage(pUsrId, null, LanguageId).LanguageId;
                    throw new PermissionDeniedException(base.GetString("InvalidSession"));
                }
            }
        }

        /// <summary>
        /// Refuses an operation that the operation-state table disables.
        /// </summary>
        public void CheckServiceState(string pszServiceName, string pszOperationName)
        {
            using (var connection = BaseDAC.GetConnection())
            {
                if (connection.Query<bool>("[USR_SRV_OperationStateGet]", new { ServiceName = pszServiceName, OperationName = pszOperationName },
                        commandType: CommandType.StoredProcedure).Contains(false))
                    throw new PermissionDeniedException(string.Format(base.GetString("OperationDisabled"), pszOperationName));
            }
        }

        /// <summary>
        /// Writes one row to the activity log.
        /// </summary>
        public void LogServiceActivity(ActivityLogBE poActivityLogBE)
        {
            using (var connection = BaseDAC.GetConnection())
            {
                connection.Execute("[USR_LOG_ActivityAdd]", new
                {
                    RequestType = poActivityLogBE.RequestType,
                    UsrId = poActivityLogBE.UsrId,
                    StartDate = poActivityLogBE.StartDate,
                    Duration = poActivityLogBE.Duration
                },
                commandType: CommandType.StoredProcedure);
            }
        }
    }
}
