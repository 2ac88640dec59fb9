namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	/// <summary>
	/// Defines the type of link that <see cref="Link"/> is defining.
	/// </summary>
	public enum LinkType
	{
		/// <summary>
		/// Links to another screen.
		/// </summary>
		Screen,

		/// <summary>
		/// Links to Url.
		/// </summary>
		Url
	}
}
