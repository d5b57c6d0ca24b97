/*
 * Configuration section whose only property is an unnamed default collection, so plain key/value
 * add elements sit directly inside the section element.
 */
using System.Configuration;

namespace Board.Reporting.Snapshot.Config
{
    public class SnapshotterConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true, IsRequired = true)]
        public KeyValueConfigurationCollection Configurations
        {
            get
            {
                return (KeyValueConfigurationCollection) base[""];
            }
            set
            {
                base[""] = value;
            }
        }
    }
}
