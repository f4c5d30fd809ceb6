using System.Configuration;

namespace ePodani.Configuration
{
    /// <summary>
    /// Where a certificate comes from: a file (with its password) or a store, searched by serial
    /// number and, when that is ambiguous, by issuer.
    /// </summary>
    public class CertificateElement : ConfigurationElement
    {
        [ConfigurationProperty("filePath", IsRequired = false)]
        public string FilePath => (string)this["filePath"];

        [ConfigurationProperty("filePassword", IsRequired = false)]
        public string FilePassword => (string)this["filePassword"];

        [ConfigurationProperty("serialNumber", IsRequired = false)]
        public string SerialNumber => (string)this["serialNumber"];

        [ConfigurationProperty("issuer", IsRequired = false)]
        public string Issuer => (string)this["issuer"];

        [ConfigurationProperty("storeLocation", DefaultValue = "CurrentUser")]
        public string StoreLocation => (string)this["storeLocation"];

        [ConfigurationProperty("storeName", DefaultValue = "My")]
        public string StoreName => (string)this["storeName"];
    }
}
