namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
	/// <summary>
	/// A contributor that converts in both directions.
	/// </summary>
	public interface IDualContributor : IDesignToModelContributor, IModelToDesignContributor
	{
	}
}
