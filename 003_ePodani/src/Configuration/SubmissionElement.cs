using System.Configuration;

namespace ePodani.Configuration
{
    /// <summary>
    /// One submission type: its name in the program, the GovTalk class it is sent as, and the
    /// root element and namespace of its request.
    /// </summary>
    public class SubmissionElement : ConfigurationElement
    {
        [ConfigurationProperty("memberName", IsKey = true, IsRequired = true)]
        public string MemberName => (string)this["memberName"];

        [ConfigurationProperty("className", IsRequired = true)]
        public string ClassName => (string)this["className"];

        [ConfigurationProperty("eType", IsRequired = false)]
        public string eType => (string)this["eType"];

        [ConfigurationProperty("XMLNamespace", IsRequired = false)]
        public string XMLNamespace => (string)this["XMLNamespace"];

        [ConfigurationProperty("XMLRoolElement", IsRequired = false)]
        public string XMLRoolElement => (string)this["XMLRoolElement"];
    }
}
