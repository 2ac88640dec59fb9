// Stand-in for JetDialect of the NHibernate.JetDriver contrib package, which no registry serves.
// It is NHibernate's generic dialect; Access files cannot be opened here (no Jet engine).
namespace NHibernate.Dialect
{
    public class JetDialect : GenericDialect
    {
    }
}
