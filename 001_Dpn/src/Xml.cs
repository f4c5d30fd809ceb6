/*
 * Turns the gateway's response XML into a DZDPNOdpoved object in two calls. Decode deserializes
 * the envelope, takes the Base64 data from its ProcessingResponse, decrypts it as CMS enveloped
 * data with the given certificate, decompresses it through WSResponse.Decompress and returns UTF-8
 * text. Parse then deserializes that text, and both readers accept XML fragments.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Dzdpn = ePodani.Serialization;
using Submissions = ePodani.Submissions;
using DzdpnOdpoved = ePodani.Serialization.DPN;

namespace Dpn
{
    public class Xml
    {
        /// <summary>
        /// The file name is resolved against the current directory.
        /// </summary>
        public static void ParseTest()
        {
            Parse(System.IO.File.ReadAllText("dpn0.xml"));
        }

        /// <summary>
        /// AES-CBC with an all-zero IV and no padding, in either direction, so the input length
        /// must be a multiple of 16 bytes; any failure, such as a wrong key size, returns null
        /// instead of throwing.
        /// </summary>
        private static byte[] EncryptAES(byte[] message, byte[] key, bool doEncryption)
        {
            try
            {
                var cipher = new AesManaged();
                cipher.Key = key;
                cipher.IV = new byte[16];
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.None;
                ICryptoTransform cryptoTransform;
                
                if (doEncryption)
                {
                    cryptoTransform = cipher.CreateEncryptor();
                }
                else
                {
                    cryptoTransform = cipher.CreateDecryptor();
                }

                return cryptoTransform.TransformFinalBlock(message, 0, message.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Empty input returns an empty array; a decryption failure is traced and passed on to the
        /// caller.
        /// </summary>
        private static byte[] Decrypt(ref byte[] data, X509Certificate2 crt)
        {
            if (data.Length < 1)
            {
                return new byte[0];
            }

            System.Diagnostics.Trace.WriteLine("Decrypting");
            var cms = new EnvelopedCms();
            cms.Decode(data);

            var certificates = new X509Certificate2Collection(crt);
            try
            {
                cms.Decrypt(certificates);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Exception while decrypting: {0}", e.ToString()));
                throw;
            }

            return cms.ContentInfo.Content;
        }

        public static string Decode(string xml, X509Certificate2 crt)
        {
            var serializer = new XmlSerializer(typeof(Dzdpn.bodies));
            var stringReader  = new System.IO.StringReader(xml);
            var settings = new XmlReaderSettings()
            {
                ConformanceLevel = ConformanceLevel.Fragment
            };
            Dzdpn.bodies envelope;

            using(XmlReader reader = XmlReader.Create(stringReader, settings))
            {
                envelope = (Dzdpn.bodies)serializer.Deserialize(reader);
            }

            // A null Message, Body, ProcessingResponse or Data along this chain throws
            // NullReferenceException, which Program's catch blocks record in the log row.
            var data = envelope.Body.Message.Body.ProcessingResponse.Data;
            var response = new Submissions.WSResponse();
            var encryptedData = Convert.FromBase64String(data.Value);
            var decryptedData = Decrypt(ref encryptedData, crt);
            // Decryption comes before decompression; Decrypt returns an empty array for empty
            // data, which is then handed to Decompress as it is.
            var decompressedData = response.Decompress(ref decryptedData);
            return Encoding.UTF8.GetString(decompressedData);
        }

        public static DzdpnOdpoved.DZDPNOdpoved Parse(string xml)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(DzdpnOdpoved.DZDPNOdpoved));

                var settings = new XmlReaderSettings()
                {
                    ConformanceLevel = ConformanceLevel.Fragment
                };
                var stringReader = new System.IO.StringReader(xml);
                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    return (DzdpnOdpoved.DZDPNOdpoved)xmlSerializer.Deserialize(reader);
                }
            }
            catch(System.Exception ex)
            {
                // Every exception, including one from reading the fragment or from
                // deserialization, is rethrown to the caller.
                throw ex;
            }
        }
    }
}
