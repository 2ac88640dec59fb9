// The design converter contributors import this namespace but use no type from it; it only has to exist.
namespace ScreenArchitect.Design
{
}
