/*
 * Jet engine variants that IJetImplementationDeterminator.GetJetVersion can report for a file.
 */
namespace AlviTec.EnterpriseArchitect.API.Orm.Jet
{
    public enum JetVersion
    {
        Jet351,
        Jet40WithIdentity,
        Jet40NoIdentity
    }
}
