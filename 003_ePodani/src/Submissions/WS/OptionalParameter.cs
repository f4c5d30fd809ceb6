/*
 * WCF data contract for one named parameter and its value; ParameterType is explicitly marked
 * IsRequired=false, which is also the DataMember default for the other two.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace ePodani.Submissions.WS
{
	[DataContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
	public class OptionalParameter
	{
		[DataMember]
		public string ParameterName { get; set; }
		[DataMember(IsRequired=false)]
		public string ParameterType { get; set; }
		[DataMember]
		public string ParameterValue { get; set; }
	}
}
