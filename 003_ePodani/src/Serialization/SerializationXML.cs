/*
 * Defines the XML classes of a timestamp signature and a static Xml helper that turns reply text
 * into usable results. Decrypt(string) deserializes the reply envelope and returns the error text
 * if one is present. Otherwise it takes the Base64 payload, opens it as CMS enveloped data with
 * the given certificate, decompresses it and returns UTF-8 text, using the shared HasError flag to
 * mark returned error strings. The ParseXmlResponse methods deserialize already readable XML into
 * a typed object, logging and rethrowing any failure.
 */
namespace ePodani.Serialization {
    using System;
    using System.Diagnostics;
    using System.IO;
    using ePodani;
    using ePodani.Serialization.DPN;
    using ePodani.Submissions;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Pkcs;
    using System.Text;

    
    /// <summary>
    /// Root of the timestamp namespace. Version is written as an attribute, and DigestMethod,
    /// TimeStamp and SignatureValue are child elements written in that property order.
    /// SignatureValue is held as raw text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/emp/timestamp")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cssz.cz/emp/timestamp", IsNullable=false)]
    public class Signature {
        
        private SignatureDigestMethod digestMethodField;
        
        private string signatureValueField;
        
        private SignatureTimeStamp timeStampField;
        
        private decimal versionField;
        
        public SignatureDigestMethod DigestMethod {
            get {
                return this.digestMethodField;
            }
            set {
                this.digestMethodField = value;
            }
        }
        
        public SignatureTimeStamp TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }
        
        public string SignatureValue {
            get {
                return this.signatureValueField;
            }
            set {
                this.signatureValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/emp/timestamp")]
    public class SignatureDigestMethod {
        
        private string algorithmField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Algorithm {
            get {
                return this.algorithmField;
            }
            set {
                this.algorithmField = value;
            }
        }
    }
    
    /// <summary>
    /// date is an unsigned integer, not a date type, so its text must be digits within uint range
    /// or Deserialize fails. time uses DataType time, so only its time of day is read and written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/emp/timestamp")]
    public class SignatureTimeStamp {
        
        private uint dateField;
        
        private System.DateTime timeField;
        
        public uint date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
    }


    #region serializace
    public static class Xml
    {
        /// <summary>
        /// Static, so it is shared by every caller and thread in the process. Within this class
        /// only Decrypt(string) writes it, and only ever sets it to true.
        /// </summary>
        public static bool HasError = false;


        static void ParseTest()
        {
            ParseXmlResponse<ePodani.Serialization.DPN.DZDPNOdpoved>(System.IO.File.ReadAllText("dpn0.xml"));
        }


        private static byte[] EncryptAES(byte[] message, byte[] key, bool doEncryption)
        {
            try
            {
                Aes cipher = new AesManaged();
                cipher.Key = key;
                cipher.IV = new byte[16];
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.None;
                ICryptoTransform cryptoTransform; if (doEncryption) cryptoTransform = cipher.CreateEncryptor(); else cryptoTransform = cipher.CreateDecryptor();

                return cryptoTransform.TransformFinalBlock(message, 0, message.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static byte[] Decrypt(ref byte[] data, X509Certificate2 cert)
        {
            // Empty input returns an empty array before any CMS parsing, so an empty payload never
            // reaches EnvelopedCms.
            if (data.Length < 1) return new byte[0];

            Trace.WriteLine("Decrypting");
            // Decode replaces the object's state with what it parses from data, so the ContentInfo
            // passed to the constructor does not affect the result. After a successful Decrypt,
            // ContentInfo.Content holds the plaintext.
            var cms = new EnvelopedCms(new ContentInfo(data));
            cms.Decode(data);

            var certificates = new X509Certificate2Collection(cert);
            try
            {
                // This needs cert to carry its private key. A failure is logged and passed on to
                // the caller.
                cms.Decrypt(certificates);
            }
            catch (Exception e)
            {
                Trace.WriteLine($"Exception while decrypting: {e}");
                throw;
            }

            return cms.ContentInfo.Content;
        }

        /// <summary>
        /// Returns either the decrypted reply text or an error message, and only HasError tells the
        /// two apart. The reply must contain Body, Message and the inner Body, or a
        /// NullReferenceException escapes. A response body that cannot be opened throws.
        /// </summary>
        public static string Decrypt(string xml, X509Certificate2 cert)
        {
            var serializer = new XmlSerializer(typeof(bodies));
            bodies response;


            // ConformanceLevel.Fragment lets the reader accept text that is not a complete
            // document, for example several top-level nodes. Deserialize still reads one bodies
            // element.
            StringReader xmlR = new StringReader(xml);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;

            using (XmlReader reader = XmlReader.Create(xmlR, settings))
            {
                response = (bodies)serializer.Deserialize(reader);
            }


            // The error check runs before the payload check, so a reply carrying both a non-empty
            // errMsg and a ProcessingResponse returns the error text.
            MessageBodyProcessingResult processingResult = response.Body.Message.Body.ProcessingResult;
            if (processingResult != null && !string.IsNullOrEmpty(processingResult.errMsg))
            {
                HasError = true;
                return processingResult.errMsg;
            }

            MessageBodyProcessingResponse processingResponse = response.Body.Message.Body.ProcessingResponse;
            if (processingResponse != null)
            {
                // data is not null-checked, so a ProcessingResponse without Data throws
                // NullReferenceException at the next use.
                MessageBodyProcessingResponseData data = processingResponse.Data;

                WSResponse wr = new WSResponse();

                // Each step feeds the next: malformed Base64 throws FormatException, CMS failures
                // come from the byte Decrypt, and no exception is caught here. An empty Value
                // skips CMS and hands Decompress an empty array.
                byte[] encrypted = Convert.FromBase64String(data.Value);
                byte[] decrypted = Decrypt(ref encrypted, cert);
                byte[] decompressed = wr.Decompress(ref decrypted);

                // Encoding.UTF8 replaces invalid byte sequences with U+FFFD instead of throwing,
                // so corrupt output still returns a string.
                return Encoding.UTF8.GetString(decompressed);
            }

            // Reached when the reply has neither a non-empty errMsg nor a ProcessingResponse.
            HasError = true;
            return "Unknown error during encoding process.";
        }

        /// <summary>
        /// Obsolete with error set to true, so any call to it fails compilation. Its body matches
        /// ParseXmlResponse&lt;DznpOdpovedType&gt;.
        /// </summary>
        [Obsolete("Only for debugging purposes!", true)]
        public static DznpOdpovedType ParseXmlResponseNp(string xml)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DznpOdpovedType));

                StringReader xmlR = new StringReader(xml);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ConformanceLevel = ConformanceLevel.Fragment;

                using (XmlReader reader = XmlReader.Create(xmlR, settings))
                {
                    return (DznpOdpovedType)serializer.Deserialize(reader);
                }

            }
            catch (Exception ex)
            {
                Program.Logger.LogError(ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Fixed-type form of ParseXmlResponse for DZDPNOdpoved. A root element other than
        /// DZDPNOdpoved in DZDPN20-V2 makes Deserialize throw InvalidOperationException, which is
        /// logged and rethrown.
        /// </summary>
        public static DZDPNOdpoved ParseXmlResponseDpn(string xml)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DZDPNOdpoved));

                StringReader xmlR = new StringReader(xml);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ConformanceLevel = ConformanceLevel.Fragment;

                using (XmlReader reader = XmlReader.Create(xmlR, settings))
                {
                    return (DZDPNOdpoved)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Program.Logger.LogError(ex.ToString());
                throw ex;
            }
        }

        public static T ParseXmlResponse<T>(string xml)
        {
            try
            {
                // T must be a type XmlSerializer can map, such as a public class with a
                // parameterless constructor. Otherwise this constructor throws, and the catch
                // below logs and rethrows that too. A new serializer is built on every call.
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                StringReader xmlR = new StringReader(xml);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ConformanceLevel = ConformanceLevel.Fragment;

                using (XmlReader reader = XmlReader.Create(xmlR, settings))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                // ToString includes the exception type, message and any inner exception, so the
                // log shows the underlying parse error before it is passed on.
                Program.Logger.LogError(ex.ToString());
                throw ex;
            }
        }
    }
    #endregion
}
