/*
 * Certificate lookup and public-key export helpers. An identifier counts as a file path,
 * optionally followed by ";password", when it contains a dot and the file exists; otherwise it is
 * taken as a serial number and searched across the current user's stores. ShowCertificates prints
 * every store's certificates to the console and log, filtered by issuer text, then waits for a
 * key. GetCertificatePublicKey builds a nested DER structure by hand from the RSA modulus and
 * exponent, using EncodeLength and EncodeIntegerBigEndian, and returns it as Base64 in
 * 64-character lines.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Dpn
{
    public class Utils
    {
        /// <summary>
        /// My is inserted at the front so it is searched first, and it therefore appears twice in
        /// the list; each store is opened read-only and the first serial-number match, ignoring
        /// case, is returned, or null if none matches.
        /// </summary>
        public static X509Certificate2 GetCertificateFromStore(string serialNumber)
        {
            var stores = ((StoreName[])Enum.GetValues(typeof(StoreName))).ToList();
            stores.Insert(0, StoreName.My);
            foreach (var name in stores)
            {
                var store = new X509Store(name, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                var certificates = store.Certificates.GetEnumerator();
                while (certificates.MoveNext())
                {
                    var item = certificates.Current;
                    if (string.Equals(item.SerialNumber, serialNumber, System.StringComparison.OrdinalIgnoreCase))
                        return item;
                }
            }

            return null;
        }

        /// <summary>
        /// The id is split on ';': a non-empty second part is the password, so "a.pfx;" and "a.pfx"
        /// both load without one, and any further parts are ignored.
        /// </summary>
        public static X509Certificate2 GetCertificateFromFile(string id)
        {
            var items = id.Split(';');
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
                return new X509Certificate2(items[0], items[1]);

            return new X509Certificate2(items[0]);
        }

        /// <summary>
        /// The dot test looks at the whole id but the existence test only at the part before ';';
        /// an id without a dot always goes to the store search, which returns null on a miss.
        /// </summary>
        public static X509Certificate2 GetCertificate(string id)
        {
            if (id.Contains('.') && System.IO.File.Exists(id.Split(';')[0]))
                return GetCertificateFromFile(id);

            return GetCertificateFromStore(id);
        }

        /// <summary>
        /// Unlike GetCertificateFromStore, each store is listed once in enum order; the filter
        /// matches issuer text case-sensitively, and count covers only the certificates that are
        /// listed.
        /// </summary>
        public static void ShowCertificates(string filtr = "")
        {
            var count = 0;
            var color = System.Console.ForegroundColor;
            foreach (StoreName storeName in (StoreName[])Enum.GetValues(typeof(StoreName)))
            {
                var store = new X509Store(storeName, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                System.Console.ForegroundColor = System.ConsoleColor.Red;
                Program.Logger.LogInfo($"*** {storeName} ***"); 
                System.Console.WriteLine($"*** {storeName} ***");
                System.Console.ForegroundColor = color;
                var certificates = store.Certificates.GetEnumerator();
                while (certificates.MoveNext())
                {
                    var item = certificates.Current;
                    if (string.IsNullOrEmpty(filtr) || item.Issuer.Contains(filtr))
                    {
                        var name = "";
                        if(!string.IsNullOrEmpty(item.Subject))
                        {
                            // The subject is split on commas and line breaks, and the first part
                            // starting with CN after trimming gives the text after its first '=';
                            // for example "CN=Test User, O=Org" gives "Test User".
                            var split = item.Subject.Split('\r', '\n', ',').
                                                FirstOrDefault(x => x.Trim().StartsWith("CN"));
                            if (split != null) 
                            { 
                                var parts = split.Split(new char[] { '=' }, 2);
                                if (parts.Length > 1)
                                    name = parts[1];
                            }
                        }

                        System.Console.ForegroundColor = ConsoleColor.Green;
                        Program.Logger.LogInfo(name ?? "");
                        System.Console.Write(name ?? "");
                        System.Console.ForegroundColor = color;
                        Program.Logger.LogInfo(";" + item.SerialNumber + ";" + item.Issuer);
                        System.Console.WriteLine(";" + item.SerialNumber + ";" + item.Issuer);
                        count++;
                    }
                }
            }

            Program.Logger.LogInfo($"count:{count}");
            System.Console.WriteLine($"count:{count}");
            // Blocks until a key is pressed, so this listing needs an interactive console.
            System.Console.ReadKey();
        }

        //načtení veřejného klíče z certifikátu jako text pro odeslání na VREP
        public static string GetCertificatePublicKey(X509Certificate2 cert)
        {
            // The cast throws InvalidCastException for any other key type, and the result has no
            // PEM header lines because addHead stays false.
            return ExportPublicKey((RSACryptoServiceProvider)cert.PublicKey.Key);
        }

        //načtení veřejného klíče z certifikátu jako text pro odeslání na VREP
        private static string ExportPublicKey(RSACryptoServiceProvider csp, bool addHead = false)
        {
            // Only the public modulus and exponent are read. The structure is built from the
            // inside out, each part in its own MemoryStream, because DER writes every length
            // before its content and a length is known only after the content is written.
            var rsaParameters = csp.ExportParameters(false);
            using (var stream = new System.IO.MemoryStream())
            {
                var writer = new System.IO.BinaryWriter(stream);
                writer.Write((byte)0x30); // SEQUENCE
                using (var innerStream = new System.IO.MemoryStream())
                {
                    var innerWriter = new System.IO.BinaryWriter(innerStream);
                    innerWriter.Write((byte)0x30); // SEQUENCE
                    // 13 is the size of the content that follows: tag, length and 9 identifier
                    // bytes, then the NULL tag and its zero length, 1 + 1 + 9 + 1 + 1.
                    EncodeLength(innerWriter, 13);
                    innerWriter.Write((byte)0x06); // OBJECT IDENTIFIER
                    var rsaEncryptionOid = new byte[] { 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 0x01, 0x01, 0x01 };
                    EncodeLength(innerWriter, rsaEncryptionOid.Length);
                    innerWriter.Write(rsaEncryptionOid);
                    innerWriter.Write((byte)0x05); // NULL
                    EncodeLength(innerWriter, 0);
                    innerWriter.Write((byte)0x03); // BIT STRING
                    using (var bitStringStream = new System.IO.MemoryStream())
                    {
                        var bitStringWriter = new System.IO.BinaryWriter(bitStringStream);
                        bitStringWriter.Write((byte)0x00); // # of unused bits
                        bitStringWriter.Write((byte)0x30); // SEQUENCE
                        using (var paramsStream = new System.IO.MemoryStream())
                        {
                            var paramsWriter = new System.IO.BinaryWriter(paramsStream);
                            EncodeIntegerBigEndian(paramsWriter, rsaParameters.Modulus); // Modulus
                            EncodeIntegerBigEndian(paramsWriter, rsaParameters.Exponent); // Exponent
                            // GetBuffer returns the whole backing array, which can be longer than
                            // the data, so only the first Length bytes are copied here and below.
                            var paramsLength = (int)paramsStream.Length;
                            EncodeLength(bitStringWriter, paramsLength);
                            bitStringWriter.Write(paramsStream.GetBuffer(), 0, paramsLength);
                        }
                        var bitStringLength = (int)bitStringStream.Length;
                        EncodeLength(innerWriter, bitStringLength);
                        innerWriter.Write(bitStringStream.GetBuffer(), 0, bitStringLength);
                    }
                    var length = (int)innerStream.Length;
                    EncodeLength(writer, length);
                    writer.Write(innerStream.GetBuffer(), 0, length);
                }

                var base64 = Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length).ToCharArray();
                var sb = new System.Text.StringBuilder();
                //PEMHeader
                if (addHead)
                    sb.AppendLine("-----BEGIN PUBLIC KEY-----");
                // Output as Base64 with lines chopped at 64 characters
                for (var i = 0; i < base64.Length; i += 64)
                {
                    // Each pass appends at most 64 characters and a line break; for example 392
                    // Base64 characters give six lines of 64 and one of 8.
                    sb.Append(base64, i, System.Math.Min(64, base64.Length - i));
                    sb.AppendLine();
                }
                //PEMFooter
                if (addHead)
                    sb.AppendLine("-----END PUBLIC KEY-----");
                return sb.ToString();

            }
        }

        //složení dat
        private static void EncodeLength(System.IO.BinaryWriter stream, int length)
        {
            // Lengths below 128 take one byte; larger ones take 0x80 plus a count byte, then the
            // big-endian bytes, so 300 needs two bytes (300 >> 8 = 1, then 0) and is written as
            // 0x82 0x01 0x2C.
            if (length < 0) throw new System.ArgumentOutOfRangeException(nameof(length), "Length must be non-negative");
            if (length < 0x80)
            {
                stream.Write((byte)length);
            }
            else
            {
                var temp = length;
                int bytesRequired = 0;

                while (temp > 0)
                {
                    temp >>= 8;
                    bytesRequired++;
                }
                stream.Write((byte)(bytesRequired | 0x80));
                for (var i = bytesRequired - 1; i >= 0; i--)
                {
                    stream.Write((byte)(length >> (8 * i) & 0xff));
                }
            }
        }

        //složení dat
        private static void EncodeIntegerBigEndian(System.IO.BinaryWriter stream, byte[] value, bool forceUnsigned = true)
        {
            // Leading zero bytes are dropped, and an empty or all-zero value is written as a
            // single 0; when the first remaining byte is above 127 a 0 byte is prepended so it
            // reads as positive, e.g. a 256-byte modulus starting with 0xC3 is written with length
            // 257.
            stream.Write((byte)0x02); // INTEGER
            var prefixZeros = 0;
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] != 0) break;
                prefixZeros++;
            }
            if (value.Length - prefixZeros == 0)
            {
                EncodeLength(stream, 1);
                stream.Write((byte)0);
            }
            else
            {
                if (forceUnsigned && value[prefixZeros] > 127)
                {
                    // Add a prefix zero to force unsigned if the MSB is 1
                    EncodeLength(stream, value.Length - prefixZeros + 1);
                    stream.Write((byte)0);
                }
                else
                {
                    EncodeLength(stream, value.Length - prefixZeros);
                }
                for (var i = prefixZeros; i < value.Length; i++)
                {
                    stream.Write(value[i]);
                }
            }
        }
    }
}
