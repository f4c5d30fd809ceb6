/*
 * WCF data contracts for a poll reply from the submission service: a correlation ID, three
 * classification strings, a gateway timestamp, a poll interval, any errors, and the body as Base64
 * XML text. GovTalkErrors wraps a BindingList of Error entries, each holding an id, number,
 * location, raiser, type, timestamp and text.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace ePodani.Submissions.WS
{
	[DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
	public class PollResponse
	{
		[DataMember]
		public String CorrelationID { get; set; }
		[DataMember]
		public String Class { get; set; }
		[DataMember]
		public String Function { get; set; }
		[DataMember]
		public String Qualifier { get; set; }
		[DataMember]
		public DateTime GatewayTimestamp { get; set; }
		[DataMember]
		public TimeSpan PollInterval { get; set; }
		[DataMember]
		public GovTalkErrors GovTalkErrors { get; set; }
		[DataMember]
		public String BodyBase64XML { get; set; }
	}

	[DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
	public class GovTalkErrors
	{
		[DataMember]
		public System.ComponentModel.BindingList<Error> Errors { get; set; }
	}
	[DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
	public class Error
	{
		public Error(Int32 id, Int32 number, String location, String raisedby, String type, DateTime gatewaytimestamp, String text)
		{
			this.Id = id;
			this.Number = number;
			this.Location = location;
			this.RaisedBy = raisedby;
			this.Type = type;
			this.Number = number;
			this.GatewayTimeStamp = gatewaytimestamp;
			this.Text = text;
		}

		/// <summary>
		/// This constructor leaves Id and Number at 0 and GatewayTimeStamp at DateTime.MinValue;
		/// DataContractSerializer runs neither constructor when it deserializes.
		/// </summary>
		public Error(String text)
		{
			this.Text = text;
		}

		[DataMember]
		public Int32 Id { get; set; }
		[DataMember]
		public DateTime GatewayTimeStamp { get; set; }
		[DataMember]
		public Int32 Number { get; set; }
		[DataMember]
		public String Location { get; set; }
		[DataMember]
		public String RaisedBy { get; set; }
		[DataMember]
		public String Type { get; set; }
		[DataMember]
		public String Text { get; set; }
	}
}
