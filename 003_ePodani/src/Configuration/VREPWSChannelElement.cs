/*
 * Configuration element for one channel entry: it ties the entry to the VREPWSChannel type and
 * adds an optional email attribute and an optional nested URI element, both kept in the base
 * element's property bag. The constructor sets the channel type for every instance.
 */
using ePodani.Channels;
using System.Configuration;

namespace ePodani.Configuration
{
    public class VREPWSChannelElement : ChannelElement
    {
        public VREPWSChannelElement() : base()
        {
            ChannelType = typeof(VREPWSChannel);
        }

        [ConfigurationProperty("email", IsRequired = false)]
        public string Email
        {
            get
            {
                return (string)this["email"];
            }
            set
            {
                this["email"] = value;
            }
        }

        [ConfigurationProperty("URI", IsRequired = false)]
        public URIVREPWSElement URI
        {
            get
            {
                return (URIVREPWSElement)this["URI"];
            }
            set
            {
                this["URI"] = value;
            }
        }
    }
}
