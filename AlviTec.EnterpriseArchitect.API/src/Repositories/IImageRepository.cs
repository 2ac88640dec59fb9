/*
 * Persistence contract for Image entities: insert, save-or-update, update and delete, lookup by
 * id, by name or in full, and counting or existence checks either over all images or filtered by
 * an NHibernate DetachedCriteria.
 */
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate.Criterion;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    public interface IImageRepository
    {
        long Count(DetachedCriteria criteria);
        long Count();
        bool Exists(DetachedCriteria criteria);
        bool Exists();
        /// <summary>
        /// Inserts the entity into the database.
        /// </summary>
        Image Save(Image image);
        Image SaveOrUpdate(Image image);
        void Update(Image image);
        void Delete(Image image);
        Image TryFindFirstWithName(string name);
        Image Get(int id);
        IList<Image> FindAll();
    }
}
