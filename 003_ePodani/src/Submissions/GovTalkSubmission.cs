/*
 * Wraps a request in a GovTalk message for the CSSZ gateway. Initialize stores the request bytes,
 * the message key, the class name taken from the submission type and the two certificates, so it
 * has to run before Encode. Encode compresses the request, encrypts it for the one recipient
 * certificate and signs the encrypted bytes with the signer certificate. It then puts the Base64
 * of the signature into the CSSZ header and the Base64 of the ciphertext into the Data element,
 * and returns the message as UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using ePodani.Configuration;

namespace ePodani.Submissions
{
	//request wrapped in a GovTalk message: compressed, encrypted to the CSSZ certificate and signed
	class GovTalkSubmission : SubmissionBase
	{
		static readonly XNamespace GovTalk = "http://www.govtalk.gov.uk/CM/envelope";
		static readonly XNamespace Cssz = "http://www.cssz.cz/XMLSchema/envelope";

		KeyValuePair<string, string> key;
		X509Certificate2 signer;
		X509Certificate2 recipient;

		/// <summary>
		/// Keeps the caller's array itself, not a copy, so any change to that array before Encode
		/// reaches the message.
		/// </summary>
		public void Initialize(ref Byte[] content, KeyValuePair<string, string> key, SubmissionElement submissionType, X509Certificate2 signer, X509Certificate2 recipient)
		{
			this.content = content;
			this.key = key;
			ClassName = submissionType.ClassName;
			this.signer = signer;
			this.recipient = recipient;
		}

		public override Byte[] Encode()
		{
			Byte[] compressed = Compress(ref content);
			X509Certificate2[] recipients = { recipient };
			Byte[] encrypted = Encrypt(ref compressed, ref recipients);
			// The signature is taken over the encrypted bytes, not the plain request, so Sign has
			// to follow Encrypt.
			Byte[] signature = Sign(ref encrypted, ref signer);

			// CorrelationID goes out empty, and the Vrep stub's Submit answers with a new GUID as
			// the ID. That stub reads the VS from the Key whose Type is VS.
			var message = new XElement(GovTalk + "GovTalkMessage",
				new XElement(GovTalk + "EnvelopeVersion", "2.0"),
				new XElement(GovTalk + "Header",
					new XElement(GovTalk + "MessageDetails",
						new XElement(GovTalk + "Class", ClassName),
						new XElement(GovTalk + "Qualifier", "request"),
						new XElement(GovTalk + "Function", "submit"),
						new XElement(GovTalk + "CorrelationID"))),
				new XElement(GovTalk + "GovTalkDetails",
					new XElement(GovTalk + "Keys",
						new XElement(GovTalk + "Key", new XAttribute("Type", key.Key), key.Value))),
				new XElement(GovTalk + "Body",
					new XElement(Cssz + "Message",
						new XElement(Cssz + "Header", new XElement(Cssz + "Signature", Encode64(ref signature))),
						new XElement(Cssz + "Body",
							new XElement(Cssz + "Data",
								new XAttribute("encryptionAlgorithm", "CMS"),
								new XAttribute("compression", "gzip"),
								new XAttribute("contentEncoding", "base64"),
								Encode64(ref encrypted))))));
			// DisableFormatting adds no whitespace between elements, and XElement.ToString writes
			// no XML declaration, so the bytes begin at the GovTalkMessage tag.
			return Encoding.UTF8.GetBytes(message.ToString(SaveOptions.DisableFormatting));
		}
	}
}
