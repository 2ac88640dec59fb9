/*
 * String constants naming two image kinds, Bitmap and Metafile.
 */
namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
	public static class ProjectImageType
	{
		public const string Bitmap = "Bitmap";
		public const string Metafile = "Metafile";
	}
}
