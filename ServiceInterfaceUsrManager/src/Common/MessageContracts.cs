using System.ServiceModel;

namespace ServiceInterface.Common.MessageContracts
{
    /// <summary>
    /// Base of every request: the caller and the language of its messages travel as headers.
    /// </summary>
    [MessageContract]
    public abstract class RequestBase
    {
        [MessageHeader]
        public string UsrId { get; set; }

        [MessageHeader]
        public string LanguageId { get; set; }

        public abstract string GetDescripcion();
    }

    /// <summary>
    /// Base of the requests that need the session token Login issued.
    /// </summary>
    [MessageContract]
    public abstract class AuthenticatedRequestBase : RequestBase
    {
        [MessageHeader]
        public string SessionToken { get; set; }
    }

    /// <summary>
    /// Base of every response.
    /// </summary>
    [MessageContract]
    public abstract class ResponseBase
    {
        public abstract string GetDescripcion();
    }
}
