/*
 * Holds a scenario attached to an element, identified by the composite ScenarioKey of element and
 * name instead of a single key column. Name and Element are read through Id and are null while no
 * key is set.
 */
using System;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class Scenario
    {
        private Guid _guid = Guid.NewGuid();

        public virtual ScenarioKey Id { get; set; }
        public virtual string Type { get; set; }
        public virtual string Notes { get; set; }
        public virtual string XmlContent { get; set; }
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
        /// <summary>
        /// scenarios don't have a primary key - set it to what Enterprise Architect considers a weight.
        /// </summary>
        public virtual float Weight { get; set;}

        public virtual string Name
        {
            get
            {
                if (Id == null)
                {
                    return null;
                }
                return Id.Name;
            }
        }

        public virtual Element Element
        {
            get
            {
                if (Id == null)
                {
                    return null;
                }
                return Id.Element;
            }
            set
            {
                // Setting Element on a keyless scenario creates the key first, leaving its Name
                // null; Name has no setter here, so it must be set on Id.
                if (Id == null)
                {
                    Id = new ScenarioKey();
                }
                Id.Element = value;
            }
        }
    }
}
