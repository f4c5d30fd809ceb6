/*
 * Finds a certificate from configuration settings. Load tries a file path first, with a password
 * when one is set, and then the configured store by serial number, narrowing by issuer when
 * several match. If neither gives exactly one certificate, Select opens the system selection
 * dialog over the whole store. Select returns the chosen certificate, or null when none is picked.
 * Store locations are read with Enum.Parse, so a name that does not match a StoreLocation member
 * throws.
 */
using ePodani.Configuration;
using System;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;

namespace ePodani
{
    public static class X509Certificate2Helpers
    {
        /// <summary>
        /// Lists every certificate of the configured store in a single-selection dialog. The result
        /// stays null unless exactly one certificate comes back.
        /// </summary>
        static X509Certificate2 Select(CertificateElement certSettings)
        {
            X509Certificate2 cert = null;
            Trace.WriteLine(string.Format("Loading certificate from store {0}/{1}",
                certSettings.StoreLocation, certSettings.StoreName));

            X509Store store = new X509Store(certSettings.StoreName,
                (StoreLocation)Enum.Parse(typeof(StoreLocation), certSettings.StoreLocation));
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection certs =
                X509Certificate2UI.SelectFromCollection(store.Certificates, "", "", X509SelectionFlag.SingleSelection);

            if (certs.Count == 1)
            {
                cert = certs[0];
            }

            store.Close();
            return cert;
        }
        public static X509Certificate2 Load(CertificateElement certSettings)
        {
            X509Certificate2 cert = null;
            // A file path takes precedence over a serial number when both are configured.
            if (!string.IsNullOrEmpty(certSettings.FilePath))
            {
                Trace.WriteLine(string.Format("Loading certificate from {0}", certSettings.FilePath));
                if (!string.IsNullOrEmpty(certSettings.FilePassword))
                {
                    cert = new X509Certificate2(certSettings.FilePath,
                        certSettings.FilePassword);
                }
                else
                {
                    cert = new X509Certificate2(certSettings.FilePath);
                }
            }
            else if (!string.IsNullOrEmpty(certSettings.SerialNumber))
            {
                Trace.WriteLine(string.Format("Loading certificate from store {0}/{1}: SN={2}",
                    certSettings.StoreLocation, certSettings.StoreName, certSettings.SerialNumber));
                X509Store store = new X509Store(certSettings.StoreName,
                    (StoreLocation)Enum.Parse(typeof(StoreLocation), certSettings.StoreLocation));
                store.Open(OpenFlags.ReadOnly);

                X509Certificate2Collection certs = store.Certificates;
                Trace.WriteLine(string.Format("Found {0} certs", certs.Count));

                if (certs.Count > 0)
                {
                    Trace.WriteLine(string.Format("Filtering by SN {0}", certSettings.SerialNumber));
                    // The final true asks Find to return only certificates that pass validation,
                    // so expired or untrusted matches are dropped at this step.
                    certs = certs.Find(X509FindType.FindBySerialNumber,
                        certSettings.SerialNumber, true);
                    Trace.WriteLine(string.Format("Found {0} certs", certs.Count));
                    // The issuer filter runs only when more than one certificate shares the serial
                    // number. Zero or several remaining after it leave the certificate null, which
                    // leads to the dialog.
                    if (certs.Count > 1 && !string.IsNullOrEmpty(certSettings.Issuer))
                    {
                        Trace.WriteLine(string.Format("Filtering by issuer {0}",
                            certSettings.Issuer));
                        certs = certs.Find(X509FindType.FindByIssuerName,
                            certSettings.Issuer, true);
                        Trace.WriteLine(string.Format("Found {0} certs", certs.Count));
                    }
                }

                if (certs.Count == 1)
                {
                    cert = certs[0];
                }

                store.Close();
            }

            // pokud se nepodarilo najit certificate, zobraz vyber
            if (cert == null)
            {
                cert = Select(certSettings);
            }
            return cert;
        }
    }
}
