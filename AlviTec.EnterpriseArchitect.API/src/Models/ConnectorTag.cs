/*
 * A tagged value of one connector, whose guid starts as a new random value when the object is
 * built.
 */
using System;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    /// <summary>
    /// A tagged value of a connector; the connector's counterpart of Tag.
    /// </summary>
    public class ConnectorTag : ITag
    {
        /// <summary>
        /// Set at construction, so a tag that no one assigns a guid to still has a unique one; the
        /// Guid setter replaces it.
        /// </summary>
        private Guid _guid = Guid.NewGuid();

        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Value { get; set; }
        public virtual string Notes { get; set; }
        public virtual Connector Connector { get; set; }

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
    }
}
