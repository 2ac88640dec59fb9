// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
namespace EA
{
    public interface IDualRepository
    {
        void AdviseElementChange(int elementId);
    }
}
