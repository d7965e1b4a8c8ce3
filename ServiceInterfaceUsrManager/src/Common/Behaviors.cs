using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ServiceInterface.Common
{
    /// <summary>
    /// Namespace of the service's contracts.
    /// </summary>
    public static class NamespaceDataContract
    {
        public const string NAMESPACE = "urn:usrmanager:services";
    }

    /// <summary>
    /// Base of the attributes that add an error handler to every channel of the service.
    /// </summary>
    public abstract class ErrorHandlerBehaviorAttribute : Attribute, IServiceBehavior, IErrorHandler
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher oChannelDispatcher in serviceHostBase.ChannelDispatchers)
                oChannelDispatcher.ErrorHandlers.Add(this);
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public virtual bool HandleError(Exception error)
        {
            return false;
        }

        public virtual void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
        }
    }

    /// <summary>
    /// Logs every error that leaves an operation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ErrorLoggerBehaviorAttribute : ErrorHandlerBehaviorAttribute
    {
        public override bool HandleError(Exception error)
        {
            Console.Error.WriteLine("{0:u} {1}", DateTime.UtcNow, error);
            return false;
        }
    }

    /// <summary>
    /// Turns an exception that is not a FaultException into a generic fault, so that no internal
    /// detail reaches the client.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExceptionShieldingAttribute : ErrorHandlerBehaviorAttribute
    {
        /// <summary>
        /// Name of the shielding policy.
        /// </summary>
        public string PolicyName { get; private set; }

        public ExceptionShieldingAttribute(string pszPolicyName)
        {
            PolicyName = pszPolicyName;
        }

        public override void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            if (error is FaultException)
                return;

            FaultException oFault = new FaultException("An error has occurred while processing the request.", new FaultCode("Receiver"));
            fault = Message.CreateMessage(version, oFault.CreateMessageFault(), oFault.Action);
        }
    }

    /// <summary>
    /// Marks the service as authorized by its operations: each checks session and rights itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AuthorizationBehaviorAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the service as validated by its operations: no contract declares validation rules.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ValidationServiceBehaviorAttribute : Attribute
    {
    }
}
