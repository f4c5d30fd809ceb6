using ePodani.Configuration;
using ePodani.Helpers;
using ePodani.Settings;
using ePodani.Submissions;
using ePodani.Submissions.WS;
using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Xml;

namespace ePodani.Channels
{
    /// <summary>
    /// Talks to the VREP gateway's submission web service over BasicHttpBinding (https when the
    /// URL says so). Every call answers a PollResponseEx: a gateway fault goes to AckInfo.errTxt,
    /// any other failure to Exception, and the raw SOAP reply to Tag.
    /// </summary>
    class VREPWSChannel
    {
        readonly SoapMessageListener _listener = new SoapMessageListener();
        BasicHttpBinding _binding;
        EndpointAddress _address;

        /// <summary>
        /// The gateway URL. The caller sets it from the database before Initialize.
        /// </summary>
        public string URIAnonymous { get; set; }

        public void Initialize(VREPWSChannelElement settings)
        {
            var uri = new Uri(URIAnonymous);
            _binding = new BasicHttpBinding(uri.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };
            _address = new EndpointAddress(uri);
        }

        public PollResponseEx SendSubmissionEx(SubmissionBase submission)
        {
            var message = new XmlDocument();
            message.Load(new MemoryStream(submission.Encode()));
            var body = new BodyPart() { Id = Guid.NewGuid().ToString(), Body = message.DocumentElement };
            return Call(service => service.Submit(body));
        }

        public PollResponseEx PollForResponseEx(SubmissionInfo info)
        {
            return Call(service => service.Poll(info.ID, info.ClassName));
        }

        public PollResponseEx CompleteTransactionEx(SubmissionInfo info)
        {
            return Call(service => service.Delete(info.ID, info.ClassName));
        }

        PollResponseEx Call(Func<ISubmissionService, PollResponse> call)
        {
            var result = new PollResponseEx();
            _listener.Reset();
            // A factory per call: under Mono, ending a channel disposes the factory it came from.
            var factory = new ChannelFactory<ISubmissionService>(_binding, _address);
            factory.Endpoint.Behaviors.Add(_listener);
            var service = factory.CreateChannel();
            try
            {
                var response = call(service);
                result.PollResponse = response;
                result.AckInfo.ID = response.CorrelationID;
                result.AckInfo.Class = response.Class;
                result.AckInfo.function = response.Function;
                result.AckInfo.qualifier = response.Qualifier;
                if (response.BodyBase64XML != null)
                {
                    result.BodyXML = Encoding.UTF8.GetString(Convert.FromBase64String(response.BodyBase64XML));
                    var body = new XmlDocument();
                    body.LoadXml(result.BodyXML);
                    result.AckInfo.internalID = body.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Header']/*[local-name()='InternalID']")?.InnerText;
                }
            }
            catch (FaultException<GGErrorException> fault)
            {
                result.AckInfo.errTxt = fault.Detail.Text;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            finally
            {
                factory.Abort();
            }
            result.Tag = _listener.LastResponse;
            return result;
        }
    }
}
