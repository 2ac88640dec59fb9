/*
 * Object-keyed storage with an indexer, an entry count and Clear.
 */
namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public interface ILocalData
    {
        object this[object key] { get; set; }
        int Count { get; }

        void Clear();
    }
}
