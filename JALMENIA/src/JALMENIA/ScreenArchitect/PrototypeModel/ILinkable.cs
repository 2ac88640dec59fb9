/*
 * Marks an object as carrying a settable Link.
 */
namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	public interface ILinkable
	{
		Link Link { get; set; }
	}
}
