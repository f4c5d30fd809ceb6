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
        public static void ParseTest()
        {
            Parse(System.IO.File.ReadAllText("dpn0.xml"));
        }

        /// <summary>
        /// AES-CBC with a zero IV and no padding; the input must be a multiple of 16 bytes. Any
        /// failure returns null.
        /// </summary>
        private static byte[] EncryptAES(byte[] message, byte[] key, bool doEncryption)
        {
            try
            {
                var crypt = new AesManaged();
                crypt.Key = key;
                crypt.IV = new byte[16];
                crypt.Mode = CipherMode.CBC;
                crypt.Padding = PaddingMode.None;
                ICryptoTransform val;
                
                if (doEncryption)
                {
                    val = crypt.CreateEncryptor();
                }
                else
                {
                    val = crypt.CreateDecryptor();
                }

                return val.TransformFinalBlock(message, 0, message.Length);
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

            // Only the given certificate is used as the recipient; its private key has to be
            // available.
            var col = new X509Certificate2Collection(crt);
            try
            {
                cms.Decrypt(col);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Exception while decrypting: {0}", e.ToString()));
                throw;
            }

            return cms.ContentInfo.Content;
        }

        /// <summary>
        /// Takes the Base64 Data element from the response envelope, opens the CMS envelope,
        /// decompresses the result and reads it as UTF-8 XML.
        /// </summary>
        public static string Decode(string xml, X509Certificate2 crt)
        {
            var serializer = new XmlSerializer(typeof(Dzdpn.bodies));
            var stringReader  = new System.IO.StringReader(xml);
            var settings = new XmlReaderSettings()
            {
                ConformanceLevel = ConformanceLevel.Fragment
            };
            Dzdpn.bodies anBodies;

            using(XmlReader reader = XmlReader.Create(stringReader, settings))
            {
                anBodies = (Dzdpn.bodies)serializer.Deserialize(reader);
            }

            var data = anBodies.Body.Message.Body.ProcessingResponse.Data;
            var response = new Submissions.WSResponse();
            var encryptedData = Convert.FromBase64String(data.Value);
            var decryptedData = Decrypt(ref encryptedData, crt);
            var decompressedData = response.Decompress(ref decryptedData);
            var decompressedXml = Encoding.UTF8.GetString(decompressedData);
            return decompressedXml;
        }

        public static DzdpnOdpoved.DZDPNOdpoved Parse(string xml)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(DzdpnOdpoved.DZDPNOdpoved));

                // Fragment conformance lets the XML reader accept input without a single
                // document-level wrapper.
                var settings = new XmlReaderSettings()
                {
                    ConformanceLevel = ConformanceLevel.Fragment
                };
                var stringReader = new System.IO.StringReader(xml);
                DzdpnOdpoved.DZDPNOdpoved result;
                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    result = (DzdpnOdpoved.DZDPNOdpoved)xmlSerializer.Deserialize(reader);
                }

                return result;
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
