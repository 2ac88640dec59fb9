using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate.Event;
using NHibernate.Persister.Entity;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AlviTec.EnterpriseArchitect.API.Orm
{
  /// <summary>
  /// The Parent property is defined to be nullable when mapped to the database, however we consider 0 to mean null.
  /// 
  /// This listener will replace null Parent values with 0 on pre-update and pre-insert.
  /// 
  /// At the time of writing this package 1 is the parent of all root packages so we don't want to break that ordering, and any element would have either
  /// a 0 parent, or the id of another element.
  /// </summary>
  public class ReplaceNullWithZeroPreUpdateAndPreInsertListener : IPreUpdateEventListener, IPreInsertEventListener
  {
    /// <summary>
    /// Returning false lets the insert go ahead. A true result would veto it.
    /// </summary>
    public bool OnPreInsert(PreInsertEvent @event)
    {
      // The state array is what NHibernate writes, so changing it alters the stored row without
      // touching the entity.
      ReplaceNullParentOnElementWithZero(@event.Entity, @event.Persister, @event.State);

      return false;
    }

    public bool OnPreUpdate(PreUpdateEvent @event)
    {
      // Updates get the same null-to-zero rewrite as inserts, so a Parent cleared later is also
      // stored as 0.
      ReplaceNullParentOnElementWithZero(@event.Entity, @event.Persister, @event.State);

      return false;
    }

    public Task<bool> OnPreInsertAsync(PreInsertEvent @event, CancellationToken cancellationToken)
    {
      return Task.FromResult(OnPreInsert(@event));
    }

    public Task<bool> OnPreUpdateAsync(PreUpdateEvent @event, CancellationToken cancellationToken)
    {
      return Task.FromResult(OnPreUpdate(@event));
    }

    private static void ReplaceNullParentOnElementWithZero(object entity, IEntityPersister persister, object[] state)
    {
      if (entity is Element)
      {
        var element = (Element)entity;

        if (element.Parent == null)
        {
          // Writes 0 rather than null, because in this repository a parent id of 0 means "no
          // parent".
          Set(persister, state, "Parent", 0);
        }
      }
      else if (entity is Package)
      {
        var package = (Package)entity;

        if (package.Parent == null)
        {
          Set(persister, state, "Parent", 0);
        }
      }
    }

    /// <summary>
    /// If the persister has no "Parent" property, nothing is written.
    /// </summary>
    private static void Set(IEntityPersister persister, object[] state, string propertyName, object value)
    {
      int index = Array.IndexOf(persister.PropertyNames, propertyName);

      if (index == -1)
      {
        return;
      }

      state[index] = value;
    }
  }
}
