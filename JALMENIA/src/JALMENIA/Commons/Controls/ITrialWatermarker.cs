/*
 * Contract for stamping text onto an image and returning the resulting Image, with an overload
 * that also takes an alpha value.
 */
using System.Drawing;

namespace JALMENIA.Commons.Controls
{
	public interface ITrialWatermarker
	{
		Image WatermarkImage(Image source, string text);

		Image WatermarkImage(Image source, string text, int alpha);
	}
}
