/*
 * Certificate helpers and small string utilities. GetCertificate resolves a certificate id either
 * as a file path with an optional password or as a serial number searched across the current
 * user's stores. ListCertificates prints those stores to the console. GetCertificatePublicKey
 * turns an RSA certificate key into Base64 DER SubjectPublicKeyInfo, built by ExportPublicKey from
 * nested EncodeLength and EncodeIntegerBigEndian calls.
 */
using BitFactory.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace ePodani.Helpers
{
    public class Utils
    {
        public static X509Certificate2 GetCertificateFromStore(string serialNumber)
        {
            // Every StoreName value is searched, with My put first so it is checked before the
            // rest. My therefore appears twice in the list. The search covers only the CurrentUser
            // location.
            List<StoreName> names = ((StoreName[])Enum.GetValues(typeof(StoreName))).ToList();
            names.Insert(0, StoreName.My);

            foreach (StoreName sName in names)
            {
                var store = new X509Store(sName, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                foreach (X509Certificate2 c in store.Certificates)
                {
                    // Serial numbers are compared as hex text, ignoring case.
                    if (string.Equals(c.SerialNumber, serialNumber, StringComparison.OrdinalIgnoreCase))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public static X509Certificate2 GetCertificateFromFile(string id)
        {
            // The id has the form "path;password". A password is passed only when a non-empty
            // second part exists; otherwise the file is loaded without one.
            string[] values = id.Split(';');
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1]))
            {
                return new X509Certificate2(values[0], values[1]);
            }
            else
            {
                return new X509Certificate2(values[0]);
            }
        }

        public static X509Certificate2 GetCertificate(string id)
        {
            // The id is treated as a file only if it contains a dot and its part before ';' names
            // an existing file. Anything else is taken as a serial number.
            if (id.Contains(".") && File.Exists(id.Split(';')[0]))
            {
                return GetCertificateFromFile(id);
            }
            else
            {
                return GetCertificateFromStore(id);
            }
        }

        /// <summary>
        /// Prints each CurrentUser store and the certificates whose Issuer contains filtr
        /// (case-sensitive), then waits for a key press. The return value is a status: 0 on
        /// success, 1 when an exception was logged. It is not the count.
        /// </summary>
        public static int ListCertificates(string filtr = "")
        {
            int count = 0;
            try
            {
                var orig = Console.ForegroundColor;

                StoreName[] storeNames = (StoreName[])Enum.GetValues(typeof(StoreName));

                for (int i = 0; i < storeNames.Length; i++)
                {
                    StoreName sName = storeNames[i];

                    var store = new X509Store(sName, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadOnly);

                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine($"*** {sName} ***");
                    Console.ForegroundColor = orig;

                    foreach (X509Certificate2 cert in store.Certificates)
                    {
                        if (string.IsNullOrEmpty(filtr) || cert.Issuer.Contains(filtr))
                        {
                            string name = "";
                            if (!string.IsNullOrEmpty(cert.Subject))
                            {
                                // Extracts the common name: for the Subject "CN=Test Signer,
                                // O=Example" the first piece starting with "CN" is "CN=Test
                                // Signer", and splitting at the first '=' gives "Test Signer".
                                var items = cert.Subject.Split(new char[] { '\r', '\n', ',' });
                                string value = items.FirstOrDefault(x => x.Trim().StartsWith("CN"));
                                if (value != null)
                                {
                                    items = value.Split(new char[] { '=' }, 2);
                                    if (items.Length > 1)
                                    {
                                        name = items[1];
                                    }
                                }
                            }
                            Console.ForegroundColor = ConsoleColor.Green;
                            Console.Write(name ?? "");
                            Console.ForegroundColor = orig;
                            Console.WriteLine($";{cert.SerialNumber};{cert.Issuer}");
                            count++;
                        }
                    }
                }

                Console.WriteLine($"count:{count}");
                Console.ReadKey();
            }
            catch (Exception e)
            {
                Program.Logger.LogError($"Chyba: {e.Message}");
                return 1;
            }
            return 0;
        }

        public static string GetCertificatePublicKey(X509Certificate2 cert)
        {
            // The key must be an RSACryptoServiceProvider; any other key type makes the cast throw
            // InvalidCastException. With the default addHead the result has no PEM header lines.
            return ExportPublicKey((System.Security.Cryptography.RSACryptoServiceProvider)cert.PublicKey.Key);
        }

        /// <summary>
        /// Builds SEQUENCE { SEQUENCE { OID, NULL }, BIT STRING { SEQUENCE { modulus, exponent } }
        /// } from the inside out. Each DER length must precede its content, so each level is first
        /// written to its own MemoryStream. For a 2048-bit key with a 3-byte exponent, the
        /// parameter block is 266 bytes and the whole structure is 294 bytes.
        /// </summary>
        private static string ExportPublicKey(System.Security.Cryptography.RSACryptoServiceProvider csp, bool addHead = false)
        {
            System.Security.Cryptography.RSAParameters parameters = csp.ExportParameters(false);

            using (var stream = new MemoryStream())
            {
                var writer = new BinaryWriter(stream);
                writer.Write((byte)0x30); // SEQUENCE

                using (var innerStream = new MemoryStream())
                {
                    var innerWriter = new BinaryWriter(innerStream);
                    innerWriter.Write((byte)0x30); // SEQUENCE
                    // 13 is the algorithm identifier's content: OID tag and length (2), the 9 OID
                    // bytes, and NULL tag and length (2).
                    EncodeLength(innerWriter, 13);
                    innerWriter.Write((byte)0x06); // OBJECT IDENTIFIER
                    var rsaEncryptionOid = new byte[] { 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 0x01, 0x01, 0x01 };
                    EncodeLength(innerWriter, rsaEncryptionOid.Length);
                    innerWriter.Write(rsaEncryptionOid);
                    innerWriter.Write((byte)0x05); // NULL
                    EncodeLength(innerWriter, 0);
                    innerWriter.Write((byte)0x03); // BIT STRING

                    using (var bitStringStream = new MemoryStream())
                    {
                        var bitStringWriter = new BinaryWriter(bitStringStream);
                        bitStringWriter.Write((byte)0x00); // # of unused bits
                        bitStringWriter.Write((byte)0x30); // SEQUENCE
                        using (var paramsStream = new MemoryStream())
                        {
                            var paramsWriter = new BinaryWriter(paramsStream);
                            EncodeIntegerBigEndian(paramsWriter, parameters.Modulus, true); // Modulus
                            EncodeIntegerBigEndian(paramsWriter, parameters.Exponent, true); // Exponent

                            var paramsLength = (int)paramsStream.Length;
                            EncodeLength(bitStringWriter, paramsLength);
                            // GetBuffer can be longer than the data written, so only Length bytes
                            // are copied.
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

                char[] base64 = Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length).ToCharArray();

                var sb = new System.Text.StringBuilder();
                if (addHead)
                {
                    sb.AppendLine("-----BEGIN PUBLIC KEY-----");
                }

                // Splits the Base64 text into 64-character lines; the last line takes whatever
                // remains.
                for (int i = 0; i < base64.Length; i += 64)
                {
                    sb.Append(base64, i, Math.Min(64, base64.Length - i));
                    sb.AppendLine();
                }
                if (addHead)
                {
                    sb.AppendLine("-----END PUBLIC KEY-----");
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// DER length: values below 128 take one byte. Larger values take a byte of 0x80 plus the
        /// count of bytes, followed by those bytes big-endian, so 266 is written as 0x82 0x01 0x0A.
        /// A negative length throws.
        /// </summary>
        private static void EncodeLength(BinaryWriter stream, int length)
        {
            if (length < 0) throw new ArgumentOutOfRangeException("length", "Length must be non-negative");
            if (length < 128)
            {
                stream.Write((byte)length);
                return;
            }

            var temp = length;
            var bytesRequired = 0;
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

        /// <summary>
        /// Writes a DER INTEGER. Leading zero bytes are stripped, and an empty or all-zero array
        /// becomes 02 01 00. When forceUnsigned is set and the first kept byte has its top bit set,
        /// a 0x00 is prepended so the value is not read as negative: { 0x00, 0x80 } becomes 02 02
        /// 00 80.
        /// </summary>
        private static void EncodeIntegerBigEndian(BinaryWriter stream, byte[] value, bool forceUnsigned = true)
        {
            stream.Write((byte)0x02);
            int count = 0;
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != 0) break;
                count++;
            }

            if (value.Length - count == 0)
            {
                EncodeLength(stream, 1);
                stream.Write((byte)0);
                return;
            }

            if (forceUnsigned && value[count] > 0x7f)
            {
                EncodeLength(stream, value.Length - count + 1);
                stream.Write((byte)0);
            }
            else
            {
                EncodeLength(stream, value.Length - count);
            }

            for (int i = count; i < value.Length; i++)
            {
                stream.Write(value[i]);
            }
        }

        public static string SanitizeConnectionString(string connectionString)
        {
            // Collapses each run of backslashes into one, so "srv\\\\db" becomes "srv\db".
            return Regex.Replace(connectionString, @"\\+", @"\");
        }

        public static string StripInvalidCharacters(string filePath)
        {
            // Regex.Escape makes the invalid path characters safe to place inside a character
            // class.
            string regexSearch = new string(Path.GetInvalidPathChars());
            Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
            return r.Replace(filePath, "");
        }
    }
}
