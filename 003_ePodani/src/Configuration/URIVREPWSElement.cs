using System.Configuration;

namespace ePodani.Configuration
{
    /// <summary>
    /// The configured gateway address, used only where the database gives none.
    /// </summary>
    public class URIVREPWSElement : ConfigurationElement
    {
        [ConfigurationProperty("anonymous", IsRequired = false)]
        public string Anonymous => (string)this["anonymous"];
    }
}
