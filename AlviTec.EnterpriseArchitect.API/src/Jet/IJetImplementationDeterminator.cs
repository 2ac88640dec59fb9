/*
 * Contract for finding out which Jet engine variant a given database file uses.
 */
using AlviTec.EnterpriseArchitect.API.Orm.Jet;

namespace AlviTec.EnterpriseArchitect.API.Jet
{
    public interface IJetImplementationDeterminator
    {
    	JetVersion GetJetVersion(string fileName);
    }
}
