/*
 * Describes one packaged bundle by name, hash, size and a three-part version, each stored as an
 * XML attribute. Bundles are ordered by BigVersion, then SmallVersion, then ResourceVersion. Clone
 * copies all six properties into a new instance, and a second CompareTo checks a bundle against
 * separate version numbers.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace PatcherPackager
{
    [Serializable]
    public class BundleData : IComparable<BundleData>
    {
        [XmlAttribute]
        public String Name { get; set; }

        [XmlAttribute]
        public String Hash { get; set; }

        [XmlAttribute]
        public long Size { get; set; }

        [XmlAttribute]
        public int BigVersion { get; set; }

        [XmlAttribute]
        public int SmallVersion { get; set; }

        [XmlAttribute]
        public int ResourceVersion { get; set; }

        public BundleData Clone()
        {
            var ret = new BundleData()
            {
                Name = this.Name,
                Hash = this.Hash,
                Size = this.Size,
                BigVersion = this.BigVersion,
                SmallVersion = this.SmallVersion,
                ResourceVersion = this.ResourceVersion,
            };
            return ret;
        }

        public int CompareTo(BundleData other)
        {
            // A null other sorts before any bundle, which is what IComparable expects.
            if (other == null)
                return 1;
            int ret;
            // Later parts only break ties: comparing 2.0.9 with 2.1.0 returns -1 from
            // SmallVersion, and ResourceVersion is never checked.
            ret = this.BigVersion.CompareTo(other.BigVersion);
            if (ret == 0)
            {
                ret = this.SmallVersion.CompareTo(other.SmallVersion);
                if (ret == 0)
                {
                    ret = this.ResourceVersion.CompareTo(other.ResourceVersion);
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the same ordering as CompareTo(BundleData) but takes plain numbers, so there is no
        /// null case. A positive result means this bundle's version is higher.
        /// </summary>
        public int CompareTo(int bigVersion, int smallVersion, int resourceVersion)
        {
            int ret;
            ret = this.BigVersion.CompareTo(bigVersion);
            if (ret == 0)
            {
                ret = this.SmallVersion.CompareTo(smallVersion);
                if (ret == 0)
                {
                    ret = this.ResourceVersion.CompareTo(resourceVersion);
                }
            }
            return ret;
        }
    }
}
