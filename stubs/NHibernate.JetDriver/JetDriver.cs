// Stand-in for JetDriver of the NHibernate.JetDriver contrib package, which no registry serves.
// It is NHibernate's plain OLE DB driver; OLE DB and the Jet engine do not run under Mono.
namespace NHibernate.Driver
{
    public class JetDriver : OleDbDriver
    {
    }
}
