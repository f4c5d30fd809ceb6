using ePodani.Settings;
using ePodani.Submissions.WS;

namespace ePodani.Submissions
{
	//one gateway call's outcome: the reply, its body as text and the raw SOAP reply (Tag);
	//a gateway error lands in AckInfo.errTxt, any other failure in Exception
	public class PollResponseEx
	{
		public AckInfo AckInfo = new AckInfo();
		public PollResponse PollResponse;
		public string BodyXML;
		public object Tag;
		public string Exception;
	}
}
