/*
 * Maps a configuration section of saved commands onto typed objects. CommandSection's one property
 * is a default collection, so the command elements sit directly inside the section element.
 * CommandsCollection creates a Command for each such element and keys it by its Order. Each of the
 * three classes builds its ConfigurationProperty descriptors once, in a static constructor, and
 * returns them from its Properties override. So the configuration system reads and writes just
 * those attributes. The typed properties read and write through the base indexer, so values live
 * in each element's own storage.
 */
using System.Configuration;

namespace PRILEDOR.TerminalSerie
{
    /// <summary>
    /// One saved command in the configuration file: its row (order), description, value and type.
    /// </summary>
    public class Command : ConfigurationElement
    {
        /// <summary>
        /// Shared descriptors, not values: they name an attribute and its type, and each Command
        /// instance keeps its own value for them.
        /// </summary>
        private static readonly ConfigurationProperty _order;
        private static readonly ConfigurationProperty _description;
        private static readonly ConfigurationProperty _value;
        private static readonly ConfigurationProperty _type;

        private static readonly ConfigurationPropertyCollection _properties;

        public int Order
        {
            // The cast assumes an int is stored; order is declared required, so a loaded element
            // carries one.
            get { return (int)this[_order]; }
            set { this[_order] = value; }
        }

        public string Description
        {
            get { return (string)this[_description]; }
            set { this[_description] = value; }
        }

        public string Value
        {
            get { return (string)this[_value]; }
            set { this[_value] = value; }
        }

        public string Type
        {
            get { return (string)this[_type]; }
            set { this[_type] = value; }
        }

        /// <summary>
        /// Returning the static collection replaces reflection over attributes: these four
        /// descriptors are the element's whole schema.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        static Command()
        {
            _order = new ConfigurationProperty("order", typeof(int), null, ConfigurationPropertyOptions.IsRequired);
            _description = new ConfigurationProperty("description", typeof(string), null, ConfigurationPropertyOptions.None);
            _value = new ConfigurationProperty("value", typeof(string), null, ConfigurationPropertyOptions.None);
            _type = new ConfigurationProperty("type", typeof(string), null, ConfigurationPropertyOptions.None);
            // The order of these Add calls is the order in which the descriptors are listed in the
            // collection.
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_order);
            _properties.Add(_description);
            _properties.Add(_value);
            _properties.Add(_type);
        }
    }

    /// <summary>
    /// Commands are keyed by Order.
    /// </summary>
    [ConfigurationCollection(typeof(Command), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "command")]
    public class CommandsCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Exposes the protected BaseClear so callers can empty the collection before re-adding
        /// every row.
        /// </summary>
        public void Clear()
        {
            BaseClear();
        }

        public void Add(Command element)
        {
            BaseAdd(element);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new Command();
        }

        /// <summary>
        /// The key is the boxed Order, so two commands with the same order share one key in the
        /// map.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((Command)element).Order;
        }

        /// <summary>
        /// With a BasicMap collection, child elements are recognised by this name, which matches
        /// the AddItemName given in the attribute above.
        /// </summary>
        protected override string ElementName
        {
            get { return "command"; }
        }

        /// <summary>
        /// BasicMap means plain command elements with no add, remove or clear directives in the
        /// file.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }
    }

    public class CommandSection : ConfigurationSection
    {
        private static readonly ConfigurationProperty _commands;
        private static readonly ConfigurationPropertyCollection _properties;

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }

        static CommandSection()
        {
            // IsDefaultCollection lets the command elements appear directly under the section
            // element, with no commands wrapper element.
            _commands = new ConfigurationProperty("commands", typeof(CommandsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_commands);
        }

        /// <summary>
        /// Returns the collection that the configuration system created for the section; callers
        /// add to and clear it in place.
        /// </summary>
        public CommandsCollection Commands
        {
            get { return (CommandsCollection)this[_commands]; }
        }
    }
}
