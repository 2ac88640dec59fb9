/*
 * Persists Screen models keyed by either a Guid or an int element id. Screens can be deleted or
 * fetched by either key, and saved one at a time.
 */
using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
	public interface IScreenStore
	{
		void DeleteScreen(Guid elementGuid);

		void DeleteScreen(int elementId);

		JALMENIA.ScreenArchitect.PrototypeModel.Screen GetScreenById(int elementId);

		JALMENIA.ScreenArchitect.PrototypeModel.Screen GetScreenByGuid(Guid elementGuid);

		void SaveScreen(JALMENIA.ScreenArchitect.PrototypeModel.Screen screen);
	}
}
