/*
 * WCF data contract in the submission namespace that pairs an XML element body with a string Id.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Xml;

namespace ePodani.Submissions.WS
{
	[DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
	public class BodyPart
	{
		[DataMember]
		public XmlElement Body;
		[DataMember]
		public String Id;
	}
}
