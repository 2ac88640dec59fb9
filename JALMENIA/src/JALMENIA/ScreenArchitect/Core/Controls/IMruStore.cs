namespace JALMENIA.ScreenArchitect.Core.Controls
{
	/// <summary>
	/// MruStore maintains a list of most-recently-used entries stored in the project
	/// and can set/get the entries from the project.
	///
	/// It does the job that had formerly been done using the registry. Since we save
	/// projects into the EA Repository, we can't reference a file by name anymore.
	/// </summary>
	public interface IMruStore
	{
		/// <summary>
		/// Entries are addressed by an integer id, up to the configured maximum.
		/// </summary>
		void SetMaxEntries(int maxEntries);
		void SetEntry(int id, string fileName, string entryName);
		void DeleteEntry(int id);
		MruEntry GetEntry(int id);
		int GetMaxEntries();
	}
}
