/*
 * Holds one grid cell's content and look, and writes it as XML through IXmlSerializable. WriteXml
 * emits a single Contents element with every property as an attribute. ReadXml expects that
 * element as the first child of a GridCell wrapper, reads it back, then moves on to the next
 * GridCell. Defaults are middle-left alignment, a transparent background and black text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using DevAge.Drawing;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Design.Grid;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace JALMENIA.ScreenArchitect.StandardControls.Models.Grid
{
	[Serializable]
	[Element]
	public class GridCell : IXmlSerializable
	{
	    public GridCell()
	    {
	    }

	    /// <summary>
	    /// The grid model uses this constructor when it grows a row, passing the cell's position in
	    /// that row as its index.
	    /// </summary>
	    public GridCell(int cellIndex)
        {
            CellIndex = cellIndex;
        }

	    [TaggedValue]
        [NameSource("cell #{0}")]
		public int CellIndex { get; set; }

		[TaggedValue]
	    public Link Link { get; set; }

	    [TaggedValue]
		public bool WordWrap { get; set; }

		private ContentAlignment _textAlignment = ContentAlignment.MiddleLeft;
		[TaggedValue]
		public ContentAlignment TextAlignment
		{
			get { return _textAlignment; }
			set { _textAlignment = value; }
		}

		[TaggedValue]
		public string Value { get; set; }

		[TaggedValue]
		public Font Font { get; set; }

		private Color _backColor = Color.Transparent;
		[TaggedValue]
		public Color BackColor
		{
            get { return _backColor; }
			set { _backColor = value; }
		}

		private Color _foreColor = Color.Black;
		[TaggedValue]
		public Color ForeColor
		{
			get { return _foreColor; }
			set { _foreColor = value; }
		}

		private Border _border = new Border();
		[TaggedValue]
		public Border Border
		{
            get { return _border; }
			set { _border = value; }
		}

		#region Implementation of IXmlSerializable

		public XmlSchema GetSchema()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Each attribute is parsed with the same kind of converter or color serializer that
		/// WriteXml used to produce it.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(Font));
			TypeConverter borderConverter = TypeDescriptor.GetConverter(typeof(Border));
			TypeConverter alignmentConverter = TypeDescriptor.GetConverter(typeof(ContentAlignment));
			XmlNodeType nType = reader.MoveToContent();
			if (nType == XmlNodeType.Element && reader.LocalName == "GridCell")
			{
				// Read moves to the first node inside the wrapper; if that node is not a Contents
				// element, every property is left unchanged.
				if (reader.Read())
				{
					if (reader.LocalName == "Contents")
					{
						Value = reader["Value"];
                        Font = (Font) fontConverter.ConvertFromInvariantString(reader["Font"]);
                        BackColor = ColorSerializer.DeserializeColor(reader["BackColor"]);
                        ForeColor = ColorSerializer.DeserializeColor(reader["ForeColor"]);
                        TextAlignment = (ContentAlignment) alignmentConverter.ConvertFromString(reader["TextAlignment"]);
						// Convert turns a missing attribute into 0 for CellIndex and false for
						// WordWrap.
						CellIndex = Convert.ToInt32(reader["CellIndex"]);
						WordWrap = Convert.ToBoolean(reader["WordWrap"]);
						Border = (Border)borderConverter.ConvertFromInvariantString(reader["Border"]);
						// If building the Link from the attribute throws a NullReferenceException,
						// the cell gets an empty Link instead.
						try
						{
							Link = new Link(reader["Link"]);
						}
						catch (NullReferenceException)
						{
							Link = new Link();
						}
					}
				}
				// Skips the rest of this cell and stops at the start of the next GridCell, or at
				// the end if none follows.
				reader.ReadToFollowing("GridCell");
			}

		}

		public void WriteXml(XmlWriter writer)
		{
			TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(Font));
			TypeConverter borderConverter = TypeDescriptor.GetConverter(typeof(Border));
			TypeConverter alignmentConverter = TypeDescriptor.GetConverter(typeof(ContentAlignment));
			writer.WriteStartElement("Contents");
			// A null Value is written as an empty string, so it reads back as "" rather than null.
			writer.WriteAttributeString("Value", Value ?? "");
			writer.WriteAttributeString("Font", fontConverter.ConvertToInvariantString(Font));
			writer.WriteAttributeString("BackColor", ColorSerializer.SerializeColor(BackColor));
			writer.WriteAttributeString("ForeColor", ColorSerializer.SerializeColor(ForeColor));
			writer.WriteAttributeString("TextAlignment", alignmentConverter.ConvertToInvariantString(TextAlignment));
			writer.WriteAttributeString("CellIndex", CellIndex.ToString());
			writer.WriteAttributeString("WordWrap", WordWrap.ToString());
			writer.WriteAttributeString("Border", borderConverter.ConvertToInvariantString(Border));
            // A null Link and a Link with a null Url both produce an empty attribute.
            string url = Link != null ? Link.Url : "";
            if(url == null)
                url = "";
            writer.WriteAttributeString("Link", url);
			writer.WriteEndElement();

		}

		#endregion

		/// <summary>
		/// MemberwiseClone copies each field as it is, so objects the fields refer to, such as
		/// Font, stay shared with the original.
		/// </summary>
		public GridCell DeepClone()
		{
			return (GridCell) MemberwiseClone();
		}
	}
}
