using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.Core.Services
{
	/// <summary>
	/// Maintains a queue of items to be rendered into thumbnails.
	/// </summary>
	public interface IPreviewGenerationService
	{
		/// <summary>
		/// Updates the preview image of the given screen
		/// </summary>
		/// <param name="screen">The screen to update</param>
		void UpdatePreviewImage(Screen screen);

		/// <summary>
		/// Queues an updates for the specified screen.
		/// </summary>
		void QueueUpdatePreviewImage(Screen screen);

		/// <summary>
		/// Waits until the rendering thread is idle - used during testing.
		/// </summary>
		void WaitUntilIdle();
	}
}
