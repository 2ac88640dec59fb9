/*
 * Serializable model of one table row's sizing, stored as XML attributes and defaulting to an
 * absolute height of 20.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[System.Serializable]
	public class RowStyle
	{
		[XmlAttribute]
		public SizeType SizeType { get { return _sizeType; } set { _sizeType = value; } }
		
		[XmlAttribute]
		public int Height { get { return _height; } set { _height = value; } }


		public static RowStyle FromWinformsRowStyle(System.Windows.Forms.RowStyle style)
		{
			return new RowStyle { SizeType = style.SizeType, Height = (int)style.Height };
		}

		public RowStyle DeepCopy()
		{
			// A memberwise copy is complete here because both fields are value types.
			return (RowStyle) MemberwiseClone();
		}


		private int _height = 20;
		private SizeType _sizeType = SizeType.Absolute;
	}
}
