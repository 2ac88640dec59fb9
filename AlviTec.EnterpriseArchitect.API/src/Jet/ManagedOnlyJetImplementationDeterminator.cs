using System.IO;
using AlviTec.EnterpriseArchitect.API.Orm.Jet;
using AlviTec.EnterpriseArchitect.API.Utility;

namespace AlviTec.EnterpriseArchitect.API.Jet
{
    /// <summary>
    /// Determines the Jet version from the file header alone (byte 0x14 is 0 for Jet 3.x files),
    /// and for Jet 4 files whether the Jet 4 OLE DB provider is registered.
    /// </summary>
    public class ManagedOnlyJetImplementationDeterminator : IJetImplementationDeterminator
    {
        private const string Jet4OleDbClassId = "{dee35070-506b-11cf-b1aa-00aa00b8de95}";
        private readonly IRegistryAccessor _registryAccessor;

        public ManagedOnlyJetImplementationDeterminator(IRegistryAccessor registryAccessor)
        {
            _registryAccessor = registryAccessor;
        }

        public JetVersion GetJetVersion(string fileName)
        {
            var header = new byte[0x15];
            using (var stream = File.OpenRead(fileName))
            {
                stream.Read(header, 0, header.Length);
            }

            if (header[0x14] == 0)
            {
                return JetVersion.Jet351;
            }
            return _registryAccessor.CheckClassKeyExists(Jet4OleDbClassId) ? JetVersion.Jet40WithIdentity : JetVersion.Jet40NoIdentity;
        }
    }
}
