using System;

namespace Utils
{
	//base of the submissions and the responses: the message bytes and the GovTalk class they travel under
	abstract class MessageBase
	{
		protected Byte[] content;

		public String ClassName { get; protected set; }

		//name by which SubmissionBase.CreateSubmission finds a format
		protected virtual String InternalDisplayName()
		{
			return GetType().Name;
		}
	}
}
