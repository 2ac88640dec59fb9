/*
 * Implements the most-recently-used items service with members that all do nothing and ignore
 * their arguments, so adding, removing or renaming recent entries never has any effect.
 */
using JALMENIA.ScreenArchitect.Core.Services;

namespace ScreenArchitect.Services {
    public class SilentMostRecentlyUsedItemsService : IMostRecentlyUsedItemsService {
        public void AddFile(string filename) {
        }

        public void AddFile(string filename, string entryname) {
        }

        public void RemoveFile(int number) {
        }

        public void RemoveFile(string filename) {
        }

        public void RemoveAll() {
        }

        public void RenameFile(string oldFilename, string newFilename) {
        }

        public void RenameFile(string oldFilename, string newFilename, string newEntryname) {
        }
    }
}
