/*
 * Key-value store contract with an object-keyed indexer for reading and writing, plus Clear to
 * empty it.
 */
namespace JALMENIA.Commons.LocalDataImpl
{
	public interface ILocalData
	{
		object this[object key] { get; set; }        
		
		void Clear();
	}
}
