/*
 * Maps "route" elements in the application configuration to Route objects. Each Route holds a
 * network and device byte pair, flags, a dash-separated three-byte path, a timeout and a
 * Seguidilla count. RouteSection exposes a RoutesCollection, which keys each Route by a short
 * built from its network and device bytes, so at most one route exists per pair. The property
 * descriptors are created once in the static constructors and shared by every instance. Getters
 * that parse or unbox stored values catch their own failures and return fallbacks instead of
 * throwing.
 */
using System.Configuration;
using System;

namespace PRILEDOR.Communication
{
    public class Route : ConfigurationElement
    {
        private static readonly ConfigurationProperty _device;
        private static readonly ConfigurationProperty _network;
        private static readonly ConfigurationProperty _enabled;
        private static readonly ConfigurationProperty _ack;
        private static readonly ConfigurationProperty _path;
        private static readonly ConfigurationProperty _timeout;
        private static readonly ConfigurationProperty _seguidilla;
        
        private static readonly ConfigurationPropertyCollection _properties;

        /// <summary>
        /// The network byte comes first. NetworkDeviceToShort depends on this order to build the
        /// collection key.
        /// </summary>
        public byte[] NetworkDevice
        {
            get { return new[] { Network, Device }; }
        }

        public byte Network
        {
            get { return (byte)this[_network]; }
            set { this[_network] = value; }
        }

        public byte Device
        {
            get { return (byte)this[_device]; }
            set { this[_device] = value; }
        }

        public bool Enabled
        {
            get { return this[_enabled] == null ? false : (bool)this[_enabled]; }
            set { this[_enabled] = value; }
        }

        public bool Ack
        {
            get { return (bool)this[_ack]; }
            set { this[_ack] = value; }
        }

        /// <summary>
        /// Parses the "path" string, for example "4-10-7", into the bytes 4, 10 and 7. Entries that
        /// fail to parse are left as 0.
        /// </summary>
        public byte[] Path
        {
            get
            {
                byte[] p = new byte[3];
                try
                {
                    // Each piece is parsed in turn, so a failure stops at that piece. "4-x-6"
                    // gives 4, 0, 0, and a null, short or out-of-range string leaves the remaining
                    // bytes as 0.
                    p[0] = Convert.ToByte(PathString.Split('-')[0]);
                    p[1] = Convert.ToByte(PathString.Split('-')[1]);
                    p[2] = Convert.ToByte(PathString.Split('-')[2]);
                }
                catch
                {
                }
                return p;
            }
            // The value needs at least three elements. It is stored as "a-b-c", the same form the
            // getter parses.
            set { PathString = value[0].ToString() + "-" + value[1].ToString() + "-" + value[2].ToString(); }
        }

        private string PathString
        {
            get { return (string)this[_path]; }
            set { this[_path] = value; }
        }

        public int Timeout
        {
            // An unset value reads as 0, so the "Timeout" setting applies.
            get { return this[_timeout] == null ? 0 : (int)this[_timeout]; }
            set { this[_timeout] = value; }
        }


        /// <summary>
        /// If "seguidilla" is unset, unboxing the null throws and the catch keeps the fallback of
        /// 1. Message builders copy this value from the route.
        /// </summary>
        public byte Seguidilla
        {
            get
            {
                byte seguidilla = 1;
                try
                {
                    seguidilla = (byte)this[_seguidilla];

                }
                catch { }
                return seguidilla;
            }
            set { this[_seguidilla] = value; }
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Builds the descriptors once for every Route. network, device, path, ack and enabled are
        /// marked required, while timeout and seguidilla are optional and have no default.
        /// </summary>
        static Route()
        {
            _network = new ConfigurationProperty("network", typeof(byte), null, ConfigurationPropertyOptions.IsRequired);
            _device = new ConfigurationProperty("device", typeof(byte), null, ConfigurationPropertyOptions.IsRequired);
            _path = new ConfigurationProperty("path", typeof(string), null, ConfigurationPropertyOptions.IsRequired);
            _ack = new ConfigurationProperty("ack", typeof(bool), null, ConfigurationPropertyOptions.IsRequired);
            _enabled = new ConfigurationProperty("enabled", typeof(bool), null, ConfigurationPropertyOptions.IsRequired);
            _timeout = new ConfigurationProperty("timeout", typeof(int), null, ConfigurationPropertyOptions.None);
            _seguidilla = new ConfigurationProperty("seguidilla", typeof(byte), null, ConfigurationPropertyOptions.None);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_network);
            _properties.Add(_device);
            _properties.Add(_enabled);
            _properties.Add(_ack);
            _properties.Add(_path);
            _properties.Add(_timeout);
            _properties.Add(_seguidilla);
        }

        /// <summary>
        /// Collection key: the two bytes Network and Device read as a little-endian short on common
        /// hardware. For example, Network 2 and Device 5 give 5 × 256 + 2 = 1282. If reading the
        /// bytes throws, the key is 0.
        /// </summary>
        public short NetworkDeviceToShort
        {
            get
            {
                try
                {
                    return BitConverter.ToInt16(NetworkDevice, 0);
                }
                catch
                {
                    return 0;
                }
            }
        }

    }

    /// <summary>
    /// A keyed collection of Route elements written as "route" tags, with the key coming from
    /// GetElementKey.
    /// </summary>
    [ConfigurationCollection(typeof(Route), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "route")]
    public class RoutesCollection : ConfigurationElementCollection
    {
        public void Clear()
        {
            BaseClear();
        }

        public void Add(Route element)
        {
            BaseAdd(element);
        }

        /// <summary>
        /// Scans every route and compares keys as strings. If more than one route matched, the last
        /// match would be removed; if none match, nothing happens.
        /// </summary>
        public void Remove(short key)
        {
            int index = -1;
            int i = 0;
            foreach (Route route in this)
            {
                if (GetElementKey(route).ToString() == key.ToString())
                    index = i;
                i++;
            }
            if (index > -1)
                RemoveAt(index);
        }

        public void RemoveAt(int element)
        {
            BaseRemoveAt(element);
        }

        public void Remove(Route element)
        {
            BaseRemove(element);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new Route();
        }

        /// <summary>
        /// Two routes with the same network and device share a key, so the collection keeps only
        /// one of them.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((Route)element).NetworkDeviceToShort;
        }

        protected override string ElementName
        {
            get { return "route"; }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

    }
    /// <summary>
    /// The configuration section that holds the route collection, registered under the "routes"
    /// property, which is marked as the default collection.
    /// </summary>
    public class RouteSection : ConfigurationSection
    {
        private static readonly ConfigurationProperty _routes;
        private static readonly ConfigurationPropertyCollection _properties;

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        static RouteSection()
        {
            _routes = new ConfigurationProperty("routes", typeof(RoutesCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_routes);

        }

        public RoutesCollection Routes
        {
            get { return (RoutesCollection)this[_routes]; }

        }

    }

}
