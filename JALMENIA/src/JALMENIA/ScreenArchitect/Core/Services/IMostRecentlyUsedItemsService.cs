namespace JALMENIA.ScreenArchitect.Core.Services
{
	/// <summary>
	/// Provides services for maintaining a list of most recently used screens (and possibly other unused artifacts).
	/// </summary>
	public interface IMostRecentlyUsedItemsService
	{
		/// <summary>
		/// Adds a file entry to the most recently used filenames.
		/// </summary>
		void AddFile(string filename);

		/// <summary>
		/// Adds the file.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <param name="entryname">The entryname.</param>
		void AddFile(string filename, string entryname);

		/// <summary>
		/// Removes the most recently used filename at the given index.
		/// </summary>
		/// <param name="number">The number to remove.</param>
		void RemoveFile(int number);

		/// <summary>
		/// Removes the specified file from the list.
		/// </summary>
		/// <param name="filename">The filename string.</param>
		void RemoveFile(string filename);

		/// <summary>
		/// Clears all entries from the list.
		/// </summary>
		void RemoveAll();

		/// <summary>
		/// Renames an exiting file in the list, transfering the existing entry name to 
		/// the new filename.
		/// </summary>
		/// <param name="oldFilename">The old file name.</param>
		/// <param name="newFilename">The new file name.</param>
		void RenameFile(string oldFilename, string newFilename);

		/// <summary>
		/// Renames an existing file in the list, leaving the previous entryname untouched..
		/// </summary>
		/// <param name="oldFilename">The old file name.</param>
		/// <param name="newFilename">The new file name.</param>
		/// <param name="newEntryname">The new entry name.</param>
		void RenameFile(string oldFilename, string newFilename, string newEntryname);
	}
}
