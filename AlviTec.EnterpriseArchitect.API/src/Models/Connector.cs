using System;
using System.Collections.Generic;
using System.Linq;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class Connector
    {
        /// <summary>
        /// A new connector gets a fresh Guid. Any value assigned through the setter replaces it.
        /// </summary>
        private Guid _guid = Guid.NewGuid();

        public virtual int Id { get; set; }

        public virtual Element Start { get; set; }
        public virtual Element End { get; set; }

        public virtual Guid Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        public virtual string Stereotype { get; set; }
        public virtual string Type { get; set; }
        public virtual string SubType { get; set; }
        public virtual string Name { get; set; }
        public virtual string Notes { get; set; }

        /// <summary>
        /// Use this to set situations where the direction is unspecified, etc
        /// </summary>
        public virtual string Direction { get; set; }

        /// <summary>
        /// Use this when you know how the direction is set; else check the Direction string.
        /// </summary>
        public virtual ConnectorDirection ConnectorDirection
        {
            // This is parsed from Direction on every read, and no separate state is kept.
            get
            {
                return ConnectionDirections.ParseDirection(Direction);
            }
            set
            {
                Direction = ConnectionDirections.GetText(value);
            }
        }

        public virtual IList<ConnectorTag> Tags { get; set; }

        /// <summary>
        /// Tags is created on first use. The back-reference is set before the tag is added, so both
        /// sides agree. A null tag throws.
        /// </summary>
        public virtual void AddTag(ConnectorTag tag)
        {
            if (Tags == null)
            {
                Tags = new List<ConnectorTag>();
            }

            tag.Connector = this;
            Tags.Add(tag);
        }

        public virtual ConnectorTag AddTag(string name, string value)
        {
            // An empty name is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            { 
                throw new ArgumentNullException("name"); 
            }

            var tag = new ConnectorTag { Name = name, Value = value };
            AddTag(tag);
            return tag;
        }

        public virtual ConnectorTag AddTag(string name, string value, string notes)
        {
            var tag = AddTag(name, value);
            tag.Notes = notes;
            return tag;
        }

        /// <summary>
        /// Names compare case-sensitively and return the first match. AddTag does not check for an
        /// existing name, so duplicates can exist.
        /// </summary>
        public virtual ConnectorTag TryGetTagByName(string name)
        {
            if (Tags == null)
            {
                return null;
            }

            return Tags.FirstOrDefault(tag => tag.Name == name);
        }

        /// <summary>
        /// The SourceCardinality as it is stored in the db, for example [0..*]
        /// </summary>
        public virtual string SourceCardinalityName { get; set; }

        /// <summary>
        /// use this if you know the SourceCardinality in an enum format
        /// </summary>
        public virtual Cardinality SourceCardinality
        {
            // This is derived from SourceCardinalityName on every read, and setting it overwrites
            // that text.
            get
            {
                return CardinalityUtility.GetCardinalityFromText(SourceCardinalityName);
            }
            set
            {
                SourceCardinalityName = CardinalityUtility.GetTextForCardinality(value);
            }
        }

        /// <summary>
        /// The DestinationCardinality as it is stored in the db, for example [0..*]
        /// </summary>
        public virtual string DestinationCardinalityName { get; set; }

        /// <summary>
        /// use this if you know the DestinationCardinality in an enum format
        /// </summary>
        public virtual Cardinality DestinationCardinality
        {
            // This is derived from DestinationCardinalityName on every read, and setting it
            // overwrites that text.
            get
            {
                return CardinalityUtility.GetCardinalityFromText(DestinationCardinalityName);
            }
            set
            {
                DestinationCardinalityName = CardinalityUtility.GetTextForCardinality(value);
            }
        }
    }
}
