/*
 * WCF client-side message inspector that keeps the text of the last outgoing SOAP request and the
 * last incoming reply. Adding it to an endpoint's behaviors makes ApplyClientBehavior register it.
 * Each call overwrites the stored text, and Reset clears both values.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ePodani.Helpers
{
    public class SoapMessageListener : IEndpointBehavior, IClientMessageInspector
    {
        public string LastRequest { get; private set; }
        public string LastResponse { get; private set; }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // A Message can be consumed only once, and buffering it consumes the original. The
            // reply is therefore replaced with a fresh copy from the buffer so WCF can still read
            // it. int.MaxValue removes the buffer size limit.
            MessageBuffer buffer = reply.CreateBufferedCopy(int.MaxValue);
            string content = buffer.CreateMessage().ToString();
            LastResponse = content;
            reply = buffer.CreateMessage();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            MessageBuffer buffer = request.CreateBufferedCopy(int.MaxValue);
            string content = buffer.CreateMessage().ToString();
            LastRequest = content;
            request = buffer.CreateMessage();
            return null; //object which is passed as the correlationState ref-parameter to the AfterReceiveReply method
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Registers only on the client runtime; the dispatcher-side hooks below do nothing.
            clientRuntime.MessageInspectors.Add(this);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }

        public void Reset()
        {
            LastRequest = null;
            LastResponse = null;
        }
    }
}
