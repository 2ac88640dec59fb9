/*
 * Stores ProjectImage records: finds one by file name or numeric id, saves one, or lists all of
 * them.
 */
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
	public interface IImageStore
	{
		ProjectImage FindImage( string fileName );
		ProjectImage FindImage( int imageId );

		void SaveImage( ProjectImage projectImage );
		List<ProjectImage> GetImages();
	}
}
