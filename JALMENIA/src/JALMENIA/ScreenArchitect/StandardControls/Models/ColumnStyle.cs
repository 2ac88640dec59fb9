/*
 * Serializable model of one table column's sizing, stored as XML attributes and defaulting to an
 * absolute width of 100.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[System.Serializable]
	public class ColumnStyle
	{
		[XmlAttribute]
		public SizeType SizeType { get { return _sizeType; } set { _sizeType = value; } }
		
		[XmlAttribute]
		public int Width { get { return _width; } set { _width = value; } }


		public static ColumnStyle FromWinformsColumnStyle(System.Windows.Forms.ColumnStyle style)
		{
			// The float width is truncated to int, so 33.7 becomes 33.
			return new ColumnStyle { SizeType = style.SizeType, Width = (int) style.Width };
		}

		public ColumnStyle DeepCopy()
		{
			return (ColumnStyle) MemberwiseClone();
		}


		private SizeType _sizeType = SizeType.Absolute;
		private int _width = 100;
	}
}
