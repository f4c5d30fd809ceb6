using System.ServiceModel;

namespace ePodani.Submissions.WS
{
	/// <summary>
	/// The gateway's submission service: the three calls VREPWSChannel makes. Gateway errors come
	/// back as faults carrying a GGErrorException.
	/// </summary>
	[ServiceContract(Namespace = "http://www.government-gateway.cz/wcf/submission")]
	public interface ISubmissionService
	{
		[OperationContract]
		[FaultContract(typeof(GGErrorException))]
		PollResponse Submit(BodyPart body);

		[OperationContract]
		[FaultContract(typeof(GGErrorException))]
		PollResponse Poll(string correlationID, string className);

		[OperationContract]
		[FaultContract(typeof(GGErrorException))]
		PollResponse Delete(string correlationID, string className);
	}
}
