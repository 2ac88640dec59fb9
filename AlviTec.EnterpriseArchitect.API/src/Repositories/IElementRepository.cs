/*
 * Persistence and query contract for Element entities, looked up by numeric id or Guid. Counting,
 * existence checks and Report take NHibernate DetachedCriteria, so callers build queries without
 * holding a session; Report returns projected rows of a caller-chosen type T.
 */
using System;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate.Criterion;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    public interface IElementRepository
    {
        Element Get(int id);
        Element Get(Guid guid);
        Element GetElementByArtifactId(Guid id);
    	long Count(DetachedCriteria criteria);
    	long Count();
    	bool Exists(DetachedCriteria criteria);
    	bool Exists();
    	bool Exists(Guid guid);
    	Element Save(Element entity);
    	Element SaveOrUpdate(Element entity);
    	void Update(Element entity);
    	void Delete(Element element);
    	bool Exists(int id);
        IList<T> Report<T>(DetachedCriteria criteria);
    }
}
