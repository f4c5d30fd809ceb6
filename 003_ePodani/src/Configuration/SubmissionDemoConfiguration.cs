/*
 * Binds a custom section of the application .config file to typed properties through
 * System.Configuration. Every property casts whatever the base indexer holds under the same
 * attribute name. The two collections build their items through CreateNewElement, and the
 * PathElement children each carry a single required path attribute.
 */
using System.Configuration;

namespace ePodani.Configuration
{
    /// <summary>
    /// The SubmissionDemoConfiguration section of the program's .config file: the gateway
    /// channels, the submission types and the two folders.
    /// </summary>
    public class SubmissionDemoConfiguration : ConfigurationSection
    {
        /// <summary>
        /// GetSection looks the section up by this name on every read. When the .config file
        /// declares no such section, it returns null, so callers get null rather than an exception.
        /// </summary>
        public static SubmissionDemoConfiguration Configuration =>
            (SubmissionDemoConfiguration)ConfigurationManager.GetSection("SubmissionDemoConfiguration");

        [ConfigurationProperty("VREPWSChannels")]
        public VREPWSChannelCollection VREPWSChannels => (VREPWSChannelCollection)this["VREPWSChannels"];

        [ConfigurationProperty("SubmissionTypes")]
        public SubmissionElementCollection SubmissionTypes => (SubmissionElementCollection)this["SubmissionTypes"];

        [ConfigurationProperty("SubmissionsPath")]
        public PathElement SubmissionsPath => (PathElement)this["SubmissionsPath"];

        [ConfigurationProperty("TemplatesPath")]
        public PathElement TemplatesPath => (PathElement)this["TemplatesPath"];
    }

    public class PathElement : ConfigurationElement
    {
        [ConfigurationProperty("path", IsRequired = true)]
        public string Path => (string)this["path"];
    }

    public class VREPWSChannelCollection : ConfigurationElementCollection
    {
        public VREPWSChannelElement this[int index] => (VREPWSChannelElement)BaseGet(index);

        protected override ConfigurationElement CreateNewElement() => new VREPWSChannelElement();

        /// <summary>
        /// Each element is its own key, so no attribute identifies a channel, and entries are
        /// reached by position through the indexer above.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) => element;
    }

    public class SubmissionElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() => new SubmissionElement();

        /// <summary>
        /// Entries are keyed by memberName. No indexer is declared here, so callers find a
        /// submission type by enumerating the collection.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) => ((SubmissionElement)element).MemberName;
    }
}
