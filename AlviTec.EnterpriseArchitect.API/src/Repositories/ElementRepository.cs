/*
 * Loads and saves Element entities through the session inherited from GenericRepository. Saves
 * check that an element has a parent or a package before delegating, and that it was given a
 * non-zero Id afterwards. Every lookup that finds an element runs LoadAllChildren first. That
 * method walks the element's descendants with one query per level and also fetches each level's
 * tags, so the returned element comes with its subtree already loaded into the session.
 * GetElementByArtifactId finds an element indirectly, through the tag that carries its artifact
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Logging;
using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate;
using NHibernate.Criterion;
using log4net;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    public class ElementRepository : GenericRepository<Element>, IElementRepository
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (ElementRepository));

        #region "Direct implementation methods"
        public bool Exists(Guid guid)
        {
            return Exists(DetachedCriteria.For<Element>().Add(Restrictions.Eq("Guid", guid)));
        }
        #endregion

        #region ISessionBasedRepository<Element> Members

        public override Element Save(Element entity)
        {
            // An element must sit under a parent element or a package, and either one is enough.
            if (entity.Parent == null && entity.Package == null)
            {
                throw Error.ElementWasNotAssignedParentOrPackage();
            }
            base.Save(entity);

            // base.Save is expected to assign the generated key, so an Id still at 0 makes the
            // call fail instead of returning the entity.
            if (entity.Id == 0)
            {
                throw Error.SavedInstanceWasNotAssignedNonZeroId<Element>();
            }

            return entity;
        }

        public override Element SaveOrUpdate(Element entity)
        {
            // Same precondition and post-check as Save, applied around SaveOrUpdate.
            if (entity.Parent == null && entity.Package == null)
            {
                throw Error.ElementWasNotAssignedParentOrPackage();
            }
            base.SaveOrUpdate(entity);
            
            if (entity.Id == 0)
            {
                throw Error.SavedInstanceWasNotAssignedNonZeroId<Element>();
            }

            return entity;
        }

        #endregion

        public Element Get(Int32 id)
        {
            Element element = Session.Get<Element>(id);
            // Unlike Get(Guid), a missing id throws instead of returning null.
            if (element == null)
            {
                throw new Exception("Failed to find Element with ID: " + id);
            }
            LoadAllChildren(element);
            return element;
        }
        public Element Get(Guid guid)
        {
            Element element = GetEntityByGuid(guid);
            // A guid that matches nothing returns null without loading children.
            if (element != null)
            {
                LoadAllChildren(element);
            }
            return element;
        }

        /// <summary>
        /// This method takes an ArtifactId tagged value as input and dereferences that into the referenced Element.
        /// </summary>
        /// <param name="id">A guid representation of the ArtifactId tagged value of the Element to be returned.</param>
        /// <returns>The element that has a tag with Name == "ArtifactId" and value matching the given formatted registry Guid</returns>
        public Element GetElementByArtifactId(Guid id)
        {
            ICriteria criteria = Session.CreateCriteria(typeof(Tag));
            criteria = criteria.CreateAlias("Element", "element");
            criteria = criteria.Add(Restrictions.Eq("Name", StandardTaggedValueNames.ArtifactId));
            // The tag value is accepted in either of two string forms of the guid: GuidUtility's
            // registry format or Convert.ToString's default form.
            criteria = criteria.Add(Restrictions.Or(Restrictions.Like("Value", GuidUtility.FormatAsRegistryGuid(id)),Restrictions.Like("Value",Convert.ToString(id))));
            // Join-fetching the element brings tag.Element back in the same query.
            criteria = criteria.SetFetchMode("Element", FetchMode.Join);

            IList<Tag> results = criteria.List<Tag>();
            Tag tag = null;
            if (results != null && results.Count >= 1)
            {
                tag = results[0];
                // Only the first matching tag is used, and any further ones are only logged as
                // duplicates.
                if (results.Count > 1)
                {
                    IEnumerable<Tag> subresults = results.Skip(1);
                    foreach (var duplicateFoundTag in subresults)
                    {
                        Logger.Error("Found an unexpected duplicated tag with id: {0} while looking for artifact Id: {1}, manual cleanup of the EA repository may be required.", duplicateFoundTag.Id, id);
                    }
                }
            }
            if (tag == null)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat("No ArtifactId tagged value was found with value \"{0}\"", id);
                }
                return null;
            }
            // A tag whose Element is null is treated like no tag at all, and null is returned.
            if (tag.Element == null)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat("ArtifactId tagged value was found with value \"{0}\" but it has no associated Element (Object_ID empty of invalid?)", id);
                }
                return null;
            }
            Element element = tag.Element;
            LoadAllChildren(element);
            return element;
        }

        public bool Exists(int id)
        {
            return Exists(DetachedCriteria.For<Element>().Add(Restrictions.Eq("Id", id)));
        }

        private void LoadAllChildren(Element element)
        {
            var session = Session;

            ElementsBag rootElementsBag = new ElementsBag();
            // The root's id is the query parameter at every level, and only the navigation path
            // grows.
            int targetLoopParentElementId = element.Id;

            // The root's own tags are initialised here because the loop only fetches the tags of
            // descendants.
            NHibernate.NHibernateUtil.Initialize(element.Tags);
            rootElementsBag.SetRoot(element);

            string parentNavigationStep = "Parent.Id";

            IList<Element> nextLevelElements;
            do
            {
                // First pass: "where Current.Parent.Id = ?" selects direct children. Second pass:
                // "Current.Parent.Parent.Id" selects grandchildren, and so on, with one more join
                // per level.
                string hql = "from " + typeof(Element).FullName + " as Current where Current." + parentNavigationStep + " = ?";

                IQuery query = session.CreateQuery(hql);
                query = query.SetParameter(0, targetLoopParentElementId);

                nextLevelElements = query.List<Element>();

                if (nextLevelElements != null)
                {
                    rootElementsBag.AddElements(nextLevelElements);
                }
                //load the tags for all these child elements at this level
                string tags_hql = "from " + typeof(Tag).FullName + " as Current where Current.Element." + parentNavigationStep + " = ?";
                IList<Tag> tags_list = session.CreateQuery(tags_hql).SetParameter(0,targetLoopParentElementId).List<Tag>();
                if (tags_list != null)
                {
                    rootElementsBag.AddTags(tags_list);
                }

                //move the step along
                parentNavigationStep = "Parent." + parentNavigationStep;
            } while (nextLevelElements != null && nextLevelElements.Count > 0);
        }
    }
}
