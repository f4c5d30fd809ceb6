/*
 * Abstract base for outgoing submission formats. A static factory picks the concrete subclass by
 * its display name. Subclasses build their Encode output from protected helpers that
 * gzip-compress, CMS-encrypt to recipient certificates, CMS-sign and Base64-encode a byte array.
 * Each helper traces its step and returns a new result without keeping state between calls, so the
 * order of steps is set by the subclass that calls them.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Linq;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Utils;

namespace ePodani.Submissions
{
	//this is thread safe - no shared data
	abstract class SubmissionBase: MessageBase
	{

		public abstract Byte[] Encode();

		public static SubmissionBase CreateSubmission(String format)
		{
			// Each non-abstract subclass in this assembly is instantiated in turn and returned
			// only if its InternalDisplayName equals format exactly, e.g. "Plain XML" yields a
			// POXSubmission; with no match the failure is traced and null is returned.
			foreach (Type t in Assembly.GetExecutingAssembly().GetTypes().Where(type => type.IsSubclassOf(typeof(SubmissionBase)) && !type.IsAbstract))
			{
				SubmissionBase Output = (SubmissionBase)Assembly.GetExecutingAssembly().CreateInstance(t.FullName);
				if (Output.InternalDisplayName() == format) return Output;
			}
			Trace.WriteLine(string.Format("SubmissionFactory could not create submission format {0}", format));
			return null;
		}

		protected Byte[] Compress(ref Byte[] content)
		{
			System.Diagnostics.Trace.WriteLine("Compressing");
			using (var output = new MemoryStream())
			{
				// The gzip stream is closed before ToArray so its final block and footer are
				// written into the memory stream.
				using (var dstream = new GZipStream(output, CompressionMode.Compress)) { dstream.Write(content, 0, content.Length); dstream.Close(); }
				return output.ToArray();
			}
		}

		protected Byte[] Encrypt(ref Byte[] content, ref X509Certificate2[] recipients)
		{
			Trace.WriteLine("Encrypting");
			EnvelopedCms p7 = new EnvelopedCms(new ContentInfo(content));
			CmsRecipientCollection rcpts = new CmsRecipientCollection();
			foreach (X509Certificate2 c in recipients) rcpts.Add(new CmsRecipient(c));
			p7.Encrypt(rcpts);
			return p7.Encode();
		}

		protected Byte[] Sign(ref Byte[] content, ref X509Certificate2 signer)
		{
			Trace.WriteLine("Signing");
			// Passing true makes the signature detached, so the encoded result does not embed the
			// signed content.
			SignedCms p7 = new SignedCms(new ContentInfo(content), true);
			CmsSigner cs = new CmsSigner(signer);
			p7.ComputeSignature(cs);
			return p7.Encode();


		}
		protected String Encode64(ref Byte[] content)
		{
			Trace.WriteLine("Encoding");
			return Convert.ToBase64String(content);
		}
	}
}
