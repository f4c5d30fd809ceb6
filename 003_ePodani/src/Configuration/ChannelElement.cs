using System;
using System.Configuration;

namespace ePodani.Configuration
{
    /// <summary>
    /// Base of the channel elements. ChannelType names the class the element configures.
    /// </summary>
    public abstract class ChannelElement : ConfigurationElement
    {
        public Type ChannelType { get; protected set; }
    }
}
