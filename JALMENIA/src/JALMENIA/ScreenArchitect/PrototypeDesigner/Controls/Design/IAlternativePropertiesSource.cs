namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Instructs the implementing classes that they should surrogate to objects associated with the
	/// <see cref="PropertiesSource"/> for component services such as property browsing. This allows components like a button
	/// to pretend to be a <see cref="BoxShape"/> that has extra properties such as Width and Height.
	/// </summary>
	public interface IAlternativePropertiesSource
	{
		/// <summary>
		/// The object that stands in for this one when its properties are browsed.
		/// </summary>
		object PropertiesSource { get; }
	}
}
