/*
 * Plain XML submission format: Encode returns the inherited content array as is, with no
 * compression, signing or encryption.
 */
using System;
using Utils;

namespace ePodani.Submissions
{
	class POXSubmission : SubmissionBase
	{
		protected override string InternalDisplayName()
		{
			return "Plain XML";
		}

		public override Byte[] Encode()
		{
			return content;
		}
	}
}
