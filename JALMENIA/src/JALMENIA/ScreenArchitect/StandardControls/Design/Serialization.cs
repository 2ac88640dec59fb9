// PrototypeTree imports this namespace but uses no type from it; it only has to exist.
namespace JALMENIA.ScreenArchitect.StandardControls.Design.Serialization
{
}
