using System.Threading;
using System.Threading.Tasks;
using AlviTec.EnterpriseArchitect.API.Models;
using NHibernate.Event;

namespace AlviTec.EnterpriseArchitect.API.Orm
{
  /// <summary>
  /// The repository keeps an element row for every package that is not a model, with the
  /// package's guid and name, in the parent package, and PDATA1 naming the package itself. This
  /// listener writes that row after a package is inserted, through a session on the same
  /// connection so it joins the running transaction.
  /// </summary>
  public class CreateMatchingElementForNewPackageIfNotModelPostInsertEventListener : IPostInsertEventListener
  {
    public void OnPostInsert(PostInsertEvent @event)
    {
      var package = @event.Entity as Package;

      if (package == null || package.IsModel)
      {
        return;
      }

      var element = new Element
        {
          Type = "Package",
          Name = package.Name,
          Guid = package.Guid,
          Package = package.Parent,
          PrivateData1 = package.Id.ToString()
        };

      using (var session = @event.Session.SessionWithOptions().Connection().OpenSession())
      {
        session.Save(element);
        session.Flush();
      }
    }

    public Task OnPostInsertAsync(PostInsertEvent @event, CancellationToken cancellationToken)
    {
      OnPostInsert(@event);
      return Task.CompletedTask;
    }
  }
}
