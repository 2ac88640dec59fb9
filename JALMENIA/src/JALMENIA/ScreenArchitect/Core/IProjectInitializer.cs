namespace JALMENIA.ScreenArchitect.Core
{
	/// <summary>
	/// Responsible for configuring a environment for using technology.
	/// </summary>
	public interface IProjectInitializer
	{
		/// <summary>
		/// Tells whether the technology is already set up, so Initialize need not run again.
		/// </summary>
		bool IsInitialized {get;}
		string TechnologyVersion {get;}
		void Initialize();
		void Uninstall();
	}
}
