/*
 * Decodes and checks replies to submissions. DecodeCSSZMessage stores the signature timestamp and
 * validity in an AckInfo, using ValidateCSSZResponseSignature, and then returns the first body it
 * finds: a ProcessingResult or ZpracovaniProtokol element as UTF-8 XML, or Base64
 * ProcessingResponse data that it passes through Decrypt and then Decompress. ValidateGGSignature
 * and ValidateW3CSignature check two other signature styles and turn exceptions into false.
 * VREPStripWhitespaces removes whitespace next to tags before the GG hash is computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utils;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using ePodani.Settings;

namespace ePodani.Submissions
{
	//this is thread safe - innocent state in classes and no global data
	abstract class SubmissionResponseBase : MessageBase
	{
		#region CSSZ response decoding
		protected Byte[] DecodeCSSZMessage(ref AckInfo ack, ref XmlNode xCSSZMessage)
		{

			XmlNode returnNode = null;
			XmlNode ackNode = null;
			XmlNode tsNode = null;

			// A null message returns null and leaves ack unchanged.
			if (xCSSZMessage != null)
			{
				// Validity is only recorded in ack.sigValid; decoding goes on and returns the body
				// even when the signature check fails.
				bool valid = ValidateCSSZResponseSignature(xCSSZMessage.OuterXml);
				System.Diagnostics.Trace.WriteLine(string.Format("CSSZ TimeStamp Valid: {0}", valid));
				ack.sigValid = valid;
				tsNode = xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Header']/*[local-name()='Signature']/*[local-name()='TimeStamp']/*[local-name()='date']");
				if (tsNode != null)
				{
					ack.sigDate = tsNode.InnerText;
				}
				tsNode = xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Header']/*[local-name()='Signature']/*[local-name()='TimeStamp']/*[local-name()='time']");
				if (tsNode != null)
				{
					ack.sigTime = tsNode.InnerText;
				}
				tsNode = xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Body']/*[local-name()='Body']");
				returnNode = xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Body']/*[local-name()='ProcessingResult']");
				// The order of lookups sets the priority: ProcessingResult wins over
				// ZpracovaniProtokol, which wins over encrypted ProcessingResponse data.
				if (returnNode != null)
				{
					return Encoding.UTF8.GetBytes(returnNode.OuterXml);
				}
				ackNode = xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Body']/*[local-name()='ZpracovaniProtokol']");
				if (ackNode != null)
				{
					return Encoding.UTF8.GetBytes(ackNode.OuterXml);
				}

				if (xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Body']/*[local-name()='ProcessingResponse']") != null)
				{
					String b64Resp = "";
					tsNode = xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Body']/*[local-name()='ProcessingResponse']/*[local-name()='Data']");
					if (tsNode != null)
					{
						String encryptionAlgorithm = tsNode.Attributes["encryptionAlgorithm"].Value;
						String compression = tsNode.Attributes["compression"].Value;
						String contentEncoding = tsNode.Attributes["contentEncoding"].Value;
						b64Resp = tsNode.InnerText;
					}
					// The payload is CMS-enveloped gzip, so it is decrypted first and the
					// plaintext then decompressed; a missing Data element or blank text falls
					// through to null.
					if (!String.IsNullOrWhiteSpace(b64Resp))
					{
						Byte[] encryptedResponse = Convert.FromBase64String(b64Resp);
						//Decrypt
						Byte[] zippedResponse = Decrypt(ref encryptedResponse);
						//Decompress
						return Decompress(ref zippedResponse);
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Reads the gzip stream in 2048-byte chunks until Read returns 0, so output of any length
		/// is collected; empty input or empty output gives an empty array, not null.
		/// </summary>
		public Byte[] Decompress(ref Byte[] data)
		{
			if (data.Length < 1) return (new Byte[0]);
			Trace.WriteLine("Decompressing");
			using (MemoryStream originalFileStream = new MemoryStream(data))
			{
				using (GZipStream gzipStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
				{
					using (MemoryStream memoryStreamOutput = new MemoryStream())
					{
						int bufferSize = 2048;
						var buffer = new byte[bufferSize];
						var dataRead = gzipStream.Read(buffer, 0, bufferSize);
						while (dataRead > 0)
						{
							memoryStreamOutput.Write(buffer, 0, dataRead);
							dataRead = gzipStream.Read(buffer, 0, bufferSize);
						}
						if (memoryStreamOutput.Length > 0) return memoryStreamOutput.ToArray();
						return (new Byte[0]);
					}
				}
			}
		}

		/// <summary>
		/// EnvelopedCms.Decrypt looks for a matching private key in the certificate stores. A
		/// decryption failure is logged and gives an empty array, but Decode runs outside the try,
		/// so malformed data still throws.
		/// </summary>
		public Byte[] Decrypt(ref Byte[] data)
		{
			if (data.Length < 1) return (new Byte[0]);
			Trace.WriteLine("Decrypting");
			EnvelopedCms p7 = new EnvelopedCms();
			p7.Decode(data);
			try
			{
				p7.Decrypt();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("Exception while decrypting: {0}", ex));
				return (new Byte[0]);
			}
			return p7.ContentInfo.Content;
		}

		protected Byte[] Decode64(string b64data)
		{
			Trace.WriteLine("Decoding");
			return Convert.FromBase64String(b64data);
		}

		/// <summary>
		/// Hashes the canonicalized Message element with its SignatureValue text emptied, using the
		/// algorithm named in DigestMethod, and compares that hash with the content carried inside
		/// the PKCS#7 signature. A CMS check failure or any byte mismatch sets valid to false, but
		/// both checks always run.
		/// </summary>
		protected Boolean ValidateCSSZResponseSignature(string content)
		{
			Boolean valid = true;
			XmlDocument xCSSZMessage = new XmlDocument();
			xCSSZMessage.LoadXml(content);
			// Despite its name, xCSSZHeader is the whole Message element in the CSSZ envelope
			// namespace, header and body alike.
			XmlNode xCSSZHeader = xCSSZMessage.SelectSingleNode("//*[local-name()='Message' and namespace-uri()='http://www.cssz.cz/XMLSchema/envelope']");

			String hashAlg = xCSSZMessage.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Header']/*[local-name()='Signature']/*[local-name()='DigestMethod']").Attributes["Algorithm"].Value;
			System.Diagnostics.Trace.WriteLine("Read signature");

			XmlNode xCSSZSignatureValue = xCSSZMessage.SelectSingleNode("//*[local-name()='Message' and namespace-uri()='http://www.cssz.cz/XMLSchema/envelope']/*[local-name()='Header']/*[local-name()='Signature']/*[local-name()='SignatureValue']");
			String vv = xCSSZSignatureValue.InnerText.Replace("\n", "").Replace("\r", "").Replace("\t", "");
			System.Diagnostics.Trace.WriteLine("Remove value");
			// The value is blanked because the hash is taken over the Message with an empty
			// SignatureValue; the node lives inside xCSSZHeader, so the change shows in the
			// OuterXml reloaded below.
			xCSSZSignatureValue.InnerText = "";

			System.Diagnostics.Trace.WriteLine("Canonicalize");
			// Reloading the Message as its own document makes it the root that the C14N transform
			// canonicalizes.
			XmlDocument xnd = new XmlDocument();
			xnd.LoadXml(xCSSZHeader.OuterXml);
			XmlDsigC14NTransform tfs = new XmlDsigC14NTransform();
			tfs.LoadInput(xnd);
			System.Diagnostics.Trace.WriteLine("Get hash");
			Byte[] realHash = null;
			// Only these two DigestMethod URIs select a hash algorithm.
			if (hashAlg == "http://www.w3.org/2000/09/xmldsig#sha1")
			{
				realHash = tfs.GetDigestedOutput(new SHA1Managed());
			}
			else if (hashAlg == "http://www.w3.org/2001/04/xmlenc#sha512")
			{
				realHash = tfs.GetDigestedOutput(new SHA512Managed());
			}
			System.Diagnostics.Trace.WriteLine("Validate signature");
			SignedCms p7 = new SignedCms();

			p7.Decode(Convert.FromBase64String(vv));
			try
			{
				// CheckSignature(false) verifies the signature and also the signer certificate
				// chain; an exception only marks the result invalid.
				p7.CheckSignature(false);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(string.Format("Exception while checking signature: {0}", ex));
				valid = false;
			}
			Byte[] x = p7.ContentInfo.Content;
			System.Diagnostics.Trace.WriteLine("Compare hash bytes");
			// Every byte of realHash is compared and logged against the signed content, e.g. a
			// 20-byte SHA-1 digest is checked against the first 20 content bytes.
			for (int i = 0; i < realHash.Length; i++)
			{
				System.Diagnostics.Trace.WriteLine(string.Format("Compare({3}) {0} to {1} = {2}", realHash[i], x[i], realHash[i] == x[i], i));
				if (realHash[i] != x[i])
				{
					valid = false;
				}
			}
			return valid;
		}
		#endregion
		#region gg response validation
		/// <summary>
		/// Copies the Body element, removes its SignatureValue, swaps two attribute texts, strips
		/// whitespace next to tags, and renders the SHA-1 of that text as uppercase hex. The UTF-8
		/// bytes of this hex text must equal the content inside the PKCS#7 SignatureValue, and the
		/// CMS signature must verify. Any exception, such as a missing node or an unparsable
		/// timestamp, returns false.
		/// </summary>
		protected Boolean ValidateGGSignature(ref XmlNode signedNode)
		{

			try
			{

				// Paths that start with // search from the document root, not only below
				// signedNode, so the first matching Signature anywhere in the document is used.
				XmlNode xSV = signedNode.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='SignatureValue']");
				XmlNode xTsProperties = signedNode.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='TimeStamp']");
				XmlNode xTsDate = signedNode.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='TimeStamp']/*[local-name()='date']");
				XmlNode xTsTime = signedNode.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='TimeStamp']/*[local-name()='time']");

				// The date text must be yyyyMMdd and the time HH:mm:ss, joined by a space, or
				// ParseExact throws into the outer catch; the parsed value is only logged.
				DateTime signedDate = DateTime.ParseExact(xTsDate.InnerText + " " + xTsTime.InnerText, "yyyyMMdd HH:mm:ss", null);
				Trace.WriteLine("GGSig validation - signed date " + signedDate.ToShortDateString() + " " + signedDate.ToShortTimeString());

				XmlDocument signedDocument = new XmlDocument();
				signedDocument.LoadXml(signedNode.SelectSingleNode("//*[local-name()='Body']").OuterXml);
				XmlNode xToBeRemovedSig = signedDocument.SelectSingleNode("//*[local-name()='Signature']");
				XmlNode xToBeRemovedSV = signedDocument.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='SignatureValue']");
				xToBeRemovedSig.RemoveChild(xToBeRemovedSV);
				// Through the XVersionX placeholder, the timestamp namespace declaration text and
				// the Version="1.0" attribute text trade places in the string before hashing.
				string outerXml = VREPStripWhitespaces(signedDocument.DocumentElement.OuterXml.Replace("xmlns=\"http://www.podani.gov.cz/TxE/timestamp\"", "XVersionX").Replace("Version=\"1.0\"", "xmlns=\"http://www.podani.gov.cz/TxE/timestamp\"").Replace("XVersionX", "Version=\"1.0\""));
				Byte[] ho = System.Text.Encoding.UTF8.GetBytes(outerXml);
				SHA1Managed sha = new SHA1Managed();
				sha.ComputeHash(ho);
				string hashes = "";
				// Each hash byte becomes two uppercase hex digits, e.g. 10 gives "0A", so a SHA-1
				// hash yields a 40-character string.
				foreach (int x in sha.Hash)
					hashes += String.Format("{0:x2}", x).ToUpper();
				Byte[] hash = System.Text.Encoding.UTF8.GetBytes(hashes);

				Byte[] svBytes = Convert.FromBase64String(xSV.InnerText);
				SignedCms p7 = new SignedCms();
				p7.Decode(svBytes);
				Byte[] x509p7Content = p7.ContentInfo.Content;
				// The last certificate in the CMS bag is taken as the signer only for the log line
				// below.
				X509Certificate2 signerCert = p7.Certificates[p7.Certificates.Count - 1];
				Trace.WriteLine("GGSig validation signer " + signerCert.Subject + " " + signerCert.Issuer);

				try
				{
					p7.CheckSignature(false);
					// The signed content must be the hex text bytes, not the raw digest.
					if (x509p7Content != null && x509p7Content.SequenceEqual(hash))
					{
						Trace.WriteLine("GGSig signature valid");
						return true;
					}
					else
					{
						Trace.WriteLine("GGSig signature notvalid");
						return false;
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Format("Exception while checking ggsig signature: {0}", ex));
					return (false);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("Exception while checking ggsig: {0}", ex));
				return (false);
			}

		}

		/// <summary>
		/// Checks an XML-DSig signature using the signer certificate carried Base64 in the gg.x509
		/// SignatureProperties; the gg.properties timestamp and correlation ID are only logged. A
		/// null node returns false.
		/// </summary>
		protected Boolean ValidateW3CSignature(ref XmlNode signedNode)
		{
			if (signedNode != null)
			{
				XmlNode xEncX509Cert = signedNode.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='Object']/*[local-name()='SignatureProperties' and @Id='gg.x509']/*[local-name()='SignatureProperty']/*[local-name()='SignerCertificate']");
				X509Certificate2 signerCert = new X509Certificate2();
				signerCert.Import(Convert.FromBase64String(xEncX509Cert.InnerText));
				Trace.WriteLine("XMLDSIG timestamp " + signedNode.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='Object']/*[local-name()='SignatureProperties' and @Id='gg.properties']/*[local-name()='SignatureProperty']/*[local-name()='TimeStamp']").InnerText);
				Trace.WriteLine("XMLDSIG correlationID " + signedNode.SelectSingleNode("//*[local-name()='Signature']/*[local-name()='Object']/*[local-name()='SignatureProperties' and @Id='gg.properties']/*[local-name()='SignatureProperty']/*[local-name()='CorrelationID']").InnerText);
				try
				{
					Trace.WriteLine("XMLDSIG signer " + signerCert.Subject + " " + signerCert.Issuer);
					Boolean signatureValid = false;
					XmlDocument xmldoc = new XmlDocument();
					xmldoc.LoadXml(signedNode.OuterXml);
					SignedXml signedXml = new SignedXml(xmldoc);
					// GetElementsByTagName matches the qualified name, so only an unprefixed
					// Signature element is found here.
					XmlElement root = (XmlElement)xmldoc.GetElementsByTagName("Signature")[0];
					signedXml.LoadXml(root);
					// Without KeyInfo, the certificate's RSA public key checks the signature and
					// Verify then checks the certificate chain; with KeyInfo, CheckSignature(cert,
					// false) checks the signature and also validates the certificate.
					if (root.GetElementsByTagName("KeyInfo").Count == 0)
					{
						AsymmetricAlgorithm key = (RSACryptoServiceProvider)signerCert.PublicKey.Key;
						signatureValid = signedXml.CheckSignature(key) && signerCert.Verify();
					}
					else
					{
						signatureValid = signedXml.CheckSignature(signerCert, false);
					}

					if (signatureValid)
					{
						Trace.WriteLine("XMLDSIG signature valid");
						return signatureValid;
					}
					else
					{
						Trace.WriteLine("XMLDSIG signature invalid");
						return signatureValid;
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Format("Exception while checking xmldsig: {0}", ex));
					return (false);
				}

			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// For each '&gt;', a self-closing tag first loses the whitespace before its "/&gt;", then
		/// any whitespace run right after the '&gt;' is deleted. E.g. "&lt;a x=\"1\" /&gt;\n
		/// &lt;b&gt; t" becomes "&lt;a x=\"1\"/&gt;&lt;b&gt;t"; text keeps its inner spaces but
		/// loses any leading ones.
		/// </summary>
		private static String VREPStripWhitespaces(String xml)
		{
			int w1, w2;
			int o = 0;
			while ((o = xml.IndexOf(">", o)) != -1) //find closed tag
			{
				if (xml[o - 1] == '/') //called closed closing tag, which is in fact a non-pair close at the end of the tag
				{
					w2 = o - 2;
					w1 = w2;
					while (Char.IsWhiteSpace(xml[w1]))
					{
						w1--;
					}
					xml = xml.Remove(w1 + 1, w2 - w1);
					// After the removal, w1 + 2 is the new index of this '>'.
					o = w1 + 2;
				} //end of closed closing tag
				w1 = o + 1; //find next opened tag, skip spaces
				do
				{
					o++;
				} while (((o < xml.Length) && (Char.IsWhiteSpace(xml[o]))));
				if ((o - w1) > 0) //remove spaces >0
				{
					xml = xml.Remove(w1, o - w1);
					// o moves back to the character that now follows the '>', where the next
					// IndexOf resumes.
					o = w1;  //reset postition after delete
				}
			}
			return xml;
		}
		#endregion
	}
}
