namespace ePodani.Submissions
{
	//response of the web service channel; the decoding lives in SubmissionResponseBase
	class WSResponse : SubmissionResponseBase
	{
	}
}
