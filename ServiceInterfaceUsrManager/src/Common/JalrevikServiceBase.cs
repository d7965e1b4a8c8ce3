using BusinessEntities.Common;
using BusinessEntities.Common.Logs;
using BusinessLogic.Common;
using ServiceInterface.Common.MessageContracts;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ServiceInterface.Common
{
    /// <summary>
    /// Base of the services: language, operation state, session, faults and activity log.
    /// </summary>
    public abstract class JalrevikServiceBase
    {
        /// <summary>
        /// Language of the current operation's messages.
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// The request's language when given, else the user's, else the default one.
        /// </summary>
        protected LanguageBE GetDefaultLanguage(string pUsrId, string pszDefaultLanguageId, string pszLanguageId)
        {
            return new ServiceBaseBL(LanguageId).GetDefaultLanguage(pUsrId, pszDefaultLanguageId, pszLanguageId);
        }

        /// <summary>
        /// Refuses an operation disabled in the operation-state table.
        /// </summary>
        protected void CheckServiceState(string pszServiceName, string pszOperationName)
        {
            new ServiceBaseBL(LanguageId ?? BaseBL.DEFAULT_LANGUAGE).CheckServiceState(pszServiceName, pszOperationName);
        }

        /// <summary>
        /// Refuses a token that Login did not issue to the request's user.
        /// </summary>
        protected void ValidateSession(AuthenticatedRequestBase poRequest)
        {
            new ServiceBaseBL(poRequest.LanguageId).ValidateSession(poRequest.UsrId, poRequest.SessionToken);
        }

        /// <summary>
        /// Throws the exception to the client as a fault carrying its message.
        /// </summary>
        protected void ManejoException(Exception ex)
        {
            if (ex is FaultException)
                throw ex;

            throw new FaultException(ex.Message);
        }

        /// <summary>
        /// Writes one activity-log row: request type, user, start and duration in milliseconds.
        /// </summary>
        protected void LogServiceActivity(DateTime pExecutionStart, RequestBase poRequest, ResponseBase poResponse)
        {
            new ServiceBaseBL(LanguageId).LogServiceActivity(new ActivityLogBE
            {
                RequestType = poRequest.GetType().Name,
                UsrId = poRequest.UsrId,
                StartDate = pExecutionStart,
                Duration = (int)(DateTime.Now - pExecutionStart).TotalMilliseconds
            });
        }

        /// <summary>
        /// Address of the client that sent the current request.
        /// </summary>
        protected string GetRemoteIPAddress()
        {
            return ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;
        }
    }
}
