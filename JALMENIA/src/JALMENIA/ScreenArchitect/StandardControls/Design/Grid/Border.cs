/*
 * Records which of a rectangle's four edges show a border and the colour of each edge. It converts
 * to and from the DevAge RectangleBorder used for drawing: an edge counts as visible when its
 * width is above zero, and it is written back 1 wide. BorderConverter gives the type a text form
 * such as "Top;c1, Left;c2", where each entry names an edge and gives a colour string from
 * ColorSerializer. The property grid and the IXmlSerializable methods both go through that
 * converter, so the XML element content is exactly that text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using DevAge.Drawing;
using JALMENIA.Commons.Controls;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    [Serializable]
    [TypeConverter(typeof(BorderConverter))]
    public class Border : IXmlSerializable
    {
        public Border() {}

        /// <summary>
        /// Visibility comes from each edge's width. Colours are copied for every edge, hidden ones
        /// included.
        /// </summary>
        public Border(RectangleBorder border)
        {
            if (IsBorderVisible(border.Top)) {
                Top = true;
            }
            if (IsBorderVisible(border.Bottom)) {
                Bottom = true;
            }
            if (IsBorderVisible(border.Left)) {
                Left = true;
            }
            if (IsBorderVisible(border.Right)) {
                Right = true;
            }
            // A hidden edge's colour is kept here, but the string form and ToRectangleBorder both
            // drop it, so it does not survive a round trip.
            TopColor = border.Top.Color;
            BottomColor = border.Bottom.Color;
            LeftColor = border.Left.Color;
            RightColor = border.Right.Color;
        }

        [NotifyParentProperty(true)]
        public bool Bottom { get; set; }

        [NotifyParentProperty(true)]
        public bool Right { get; set; }

        [NotifyParentProperty(true)]
        public bool Left { get; set; }

        [NotifyParentProperty(true)]
        public bool Top { get; set; }

        [NotifyParentProperty(true)]
        public Color LeftColor { get; set; }

        [NotifyParentProperty(true)]
        public Color RightColor { get; set; }

        [NotifyParentProperty(true)]
        public Color TopColor { get; set; }

        [NotifyParentProperty(true)]
        public Color BottomColor { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the element's whole text content and parses it with BorderConverter. Each field is
        /// then copied onto this instance, because the serializer keeps the object it created.
        /// Empty content yields a border with all four edges off.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof (Border));
            Border value = (Border) converter.ConvertFromString(reader.ReadElementContentAsString());
            Top = value.Top;
            Bottom = value.Bottom;
            Left = value.Left;
            Right = value.Right;
            TopColor = value.TopColor;
            BottomColor = value.BottomColor;
            LeftColor = value.LeftColor;
            RightColor = value.RightColor;
        }

        /// <summary>
        /// Writes only the converter's text as element content; the serializer writes the
        /// surrounding element. For example, Top and Left visible gives "Top;c1, Left;c2".
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(Border));
            writer.WriteString(converter.ConvertToString(this));
        }

        private bool IsBorderVisible(BorderLine line)
        {
            return line.Width > 0;
        }

        /// <summary>
        /// Every visible edge comes out 1 wide, whatever width it was read with. Hidden edges keep
        /// the defaults of a new RectangleBorder.
        /// </summary>
        public RectangleBorder ToRectangleBorder()
        {
            RectangleBorder border = new RectangleBorder();
            if (Top) {
                border.Top.Width = 1;
                border.Top.Color = TopColor;
            }
            if (Bottom) {
                border.Bottom.Width = 1;
                border.Bottom.Color = BottomColor;
            }
            if (Left) {
                border.Left.Width = 1;
                border.Left.Color = LeftColor;
            }
            if (Right) {
                border.Right.Width = 1;
                border.Right.Color = RightColor;
            }
            return border;
        }

        /// <summary>
        /// Adds to the given set a schema holding the single simple type borderRoot. It replaces
        /// the set's XmlResolver and returns the qualified name Border in the schema's target
        /// namespace.
        /// </summary>
        public static XmlQualifiedName GetBorderSchema(XmlSchemaSet xs)
        {
            XmlSchema schema = new XmlSchema();
            schema.Id = "BorderSchema";
            schema.TargetNamespace = "urn:types-screenarchitect-com";

            XmlSchemaSimpleType rootType = new XmlSchemaSimpleType();
            rootType.Name = "borderRoot";
            schema.Items.Add(rootType);

            xs.XmlResolver = new XmlUrlResolver();
            xs.Add(schema);

            return new XmlQualifiedName("Border", schema.TargetNamespace);
        }
    }

    public class BorderConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(Border);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || destinationType == typeof(Border);
        }

        /// <summary>
        /// Parses the text form entry by entry. A null value counts as empty and yields a border
        /// with no edges.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is Border) {
                return value;
            }
            string borders = (string)value ?? "";
            // Empty entries are dropped, so a trailing comma or ",," is harmless.
            string[] definitions = borders.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Border border = new Border();

            foreach (string definition in definitions) {
                // An entry without ';' leaves bits[1] out of range and throws
                // IndexOutOfRangeException.
                string[] bits = definition.Split(new char[] { ';' });
                // The colour is parsed before the edge name is checked, so a bad colour throws
                // even in an entry whose name is ignored.
                Color color = ColorSerializer.DeserializeColor(bits[1]);

                // Names are trimmed and lower-cased, so " TOP;c" matches. Unknown names are
                // skipped, and a repeated edge takes the colour of its last entry.
                switch (bits[0].Trim().ToLower()) {
                    case "left":
                        border.Left = true;
                        border.LeftColor = color;
                        break;
                    case "right":
                        border.Right = true;
                        border.RightColor = color;
                        break;
                    case "top":
                        border.Top = true;
                        border.TopColor = color;
                        break;
                    case "bottom":
                        border.Bottom = true;
                        border.BottomColor = color;
                        break;
                }
            }
            return border;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(Border)) {
                return value;
            }
            // A null value becomes an empty Border, which converts to the empty string.
            Border border = (Border)value ?? new Border();

            // Edges are always written in the order Top, Bottom, Left, Right. For example, Bottom
            // and Right visible gives "Bottom;c1, Right;c2".
            if (destinationType == typeof(string)) {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                if (border.Top) {
                    builder.AppendFormat("Top;{0}", ColorSerializer.SerializeColor(border.TopColor));
                }
                if (border.Bottom) {
                    AppendWithComma(builder, "Bottom;{0}", ColorSerializer.SerializeColor(border.BottomColor));
                }
                if (border.Left) {
                    AppendWithComma(builder, "Left;{0}", ColorSerializer.SerializeColor(border.LeftColor));
                }
                if (border.Right) {
                    AppendWithComma(builder, "Right;{0}", ColorSerializer.SerializeColor(border.RightColor));
                }
                return builder.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// A string is valid only if ConvertFrom parses it without throwing; any exception is
        /// swallowed and reported as false.
        /// </summary>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            if (value is Border) {
                return true;
            }
            if (value is string) {
                try {
                    ConvertFrom(value);
                    return true;
                }
                catch (Exception) {}
            }
            return false;
        }

        /// <summary>
        /// Puts ", " between entries but never before the first one; the space is trimmed back out
        /// on parse.
        /// </summary>
        private void AppendWithComma(System.Text.StringBuilder builder, string format, params object[] arguments)
        {
            if (builder.Length > 0) {
                builder.Append(", ");
            }
            builder.AppendFormat(format, arguments);
        }
    }
}
