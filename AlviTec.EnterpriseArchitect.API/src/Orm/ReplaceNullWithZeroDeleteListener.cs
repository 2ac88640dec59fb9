/*
 * Before NHibernate's default delete runs, this listener sets the Parent slot of the entity's
 * loaded-state snapshot to null when an Element or Package has a null Parent property. The base
 * delete then proceeds with that snapshot.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate.Event;
using NHibernate.Event.Default;
using NHibernate.Engine;
using System.Collections.Generic;
using NHibernate.Persister.Entity;
using System;

namespace AlviTec.EnterpriseArchitect.API.Orm
{
  public class ReplaceNullWithZeroDeleteListener : DefaultDeleteEventListener
  {
    #region Public

    protected override void DeleteEntity(IEventSource session, object entity, EntityEntry entityEntry, bool isCascadeDeleteEnabled, NHibernate.Persister.Entity.IEntityPersister persister, ISet<object> transientEntities)
    {
      // An entry without a loaded snapshot is passed to the base delete unchanged.
      if (entityEntry.LoadedState != null)
      {
        ReplaceZeroWithNullForParentProperty(entity, persister, entityEntry.LoadedState);
      }

      // The snapshot is adjusted before this call, so the default delete sees the changed Parent
      // value.
      base.DeleteEntity(session, entity, entityEntry, isCascadeDeleteEnabled, persister, transientEntities);
    }

    #endregion

    #region Private

    /// <summary>
    /// Entities other than Element or Package leave the state untouched.
    /// </summary>
    private static void ReplaceZeroWithNullForParentProperty(object entity, IEntityPersister persister, object[] state)
    {
      if (entity is Element)
      {
        var element = (Element)entity;

        if (element.Parent == null)
        {
          Set(persister, state, "Parent", null);
        }
      }
      else if (entity is Package)
      {
        var package = (Package)entity;

        if (package.Parent == null)
        {
          Set(persister, state, "Parent", null);
        }
      }
    }

    private static void Set(IEntityPersister persister, object[] state, string propertyName, object value)
    {
      // The slot is found by name in the persister's property list. When no "Parent" property
      // exists, the index is -1 and nothing is written.
      int index = Array.IndexOf(persister.PropertyNames, propertyName);

      if (index == -1)
      {
        return;
      }

      state[index] = value;
    }

    #endregion
  }
}
