/*
 * Data contracts in the gateway submission namespace: an error description, and a status response
 * whose Rows list timestamped status entries keyed by CorrelationID. Despite its name,
 * GGErrorException does not derive from Exception, so it cannot be thrown. Only members marked
 * DataMember are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace ePodani.Submissions.WS
{
    [DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
    public class GGErrorException
    {
        public GGErrorException(int number, string location, string raisedby, string type, DateTime gatewaytimestamp, string text)
        {
            Number = number;
            Location = location;
            RaisedBy = raisedby;
            Type = type;
            Number = number;
            GatewayTimeStamp = gatewaytimestamp;
            Text = text;
        }

        /// <summary>
        /// Sets only Text; the other members keep their defaults, such as 0 and DateTime.MinValue.
        /// </summary>
        public GGErrorException(string text)
        {
            Text = text;
        }

        [DataMember]
        public DateTime GatewayTimeStamp { get; set; }

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public string RaisedBy { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Text { get; set; }
    }

    [DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
    public class DataResponseBody
    {
        [DataMember]
        public string SenderID { get; set; }

        [DataMember]
        public DateTime StartTimeStamp { get; set; }

        [DataMember]
        public DateTime EndTimeStamp { get; set; }

        /// <summary>
        /// Rows is not initialized by this class, so it is null until it is set or deserialized.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<StatusRecord> Rows { get; set; }
    }

    [DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
    public class StatusRecord
    {
        [DataMember]
        public string CorrelationID { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public string Status { get; set; }
    }
}
