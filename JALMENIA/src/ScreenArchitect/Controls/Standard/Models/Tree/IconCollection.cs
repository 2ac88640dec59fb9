/*
 * Keeps a tree control's icons at one shared icon size and turns them into WinForms ImageLists for
 * drawing. Images are entries that hold bitmaps; ToImageListWithFirstImageWhite puts a white image
 * at index 0, so entry n sits at index n + 1, the scheme Node.ImageIndex uses. ReadXml and
 * WriteXml store the collection as an IconCollection element with a Size attribute and one Image
 * element per entry, each carrying its bitmap as PNG bytes in BinHex inside a Bitmap element.
 * DeepClone copies every bitmap, so the copy can be changed or disposed apart from the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.ComponentModel;
using System.Xml.Schema;

namespace ScreenArchitect.Controls.Standard.Models.Tree
{
    [Serializable]
    public class IconCollection : IXmlSerializable
    {
        public IconCollection()
        {
            Images = new ImageEntryCollection();
            // 16 x 16 is the default; the ImageList scales every image it receives to this size.
            Size = new Size(16, 16);
        }

        public Size Size { get; set; }
        public ImageEntryCollection Images { get; set; }
        public ImageList ToImageList()
        {
            ImageList imageList = new ImageList {ImageSize = Size};
            // Each entry's image is added in collection order, so entry n gets index n here,
            // unlike in ToImageListWithFirstImageWhite.
            imageList.Images.AddRange(Images.Select(entry => entry.GetImage()).ToArray());
            return imageList;
        }

        public ImageList ToImageListWithFirstImageWhite()
        {
            ImageList imageList = new ImageList { ImageSize = Size };
            // Added first, so it takes index 0 and every real icon moves up by one.
            imageList.Images.Add(CreateWhiteImage());
            imageList.Images.AddRange(Images.Select(entry => entry.GetImage()).ToArray());
            return imageList;
        }

        private Image CreateWhiteImage()
        {
            Image i = new Bitmap(Size.Width, Size.Height);
            using(Graphics g = Graphics.FromImage(i))
            {
                g.FillRectangle(Brushes.White, 0, 0, Size.Width, Size.Height);
            }
            return i;
        }

        public IconCollection DeepClone()
        {
            return new IconCollection
            {
                Size = new Size(Size.Width, Size.Height),
                Images = Images.DeepClone()
            };
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ReadXml(XmlReader reader)
        {
            TypeConverter tc = TypeDescriptor.GetConverter(typeof (Size));
            // The starting depth lets the end of the method step past everything nested under the
            // element the reader was on, leaving the reader on the node that follows it.
            int depth = reader.Depth;
            reader.ReadToFollowing("IconCollection");
            // The Size converter parses text in the form its ConvertToString call writes in
            // WriteXml.
            Size = (Size) tc.ConvertFromString(reader["Size"]);
            // Existing entries are dropped first, so reading replaces the list rather than
            // appending to it.
            Images.Clear();
            using (XmlReader subtree = reader.ReadSubtree())
            {
                while (subtree.ReadToFollowing("Image"))
                {
                    ImageEntry entry = new ImageEntry { Name = subtree["Name"] };
                    // An Image element without a Bitmap child still adds an entry, with no image
                    // set.
                    if (subtree.ReadToFollowing("Bitmap"))
                    {
                        // The Size attribute is the byte count that WriteXml stored, and it sizes
                        // the buffer the BinHex text decodes into.
                        int size = Convert.ToInt32(subtree["Size"]);
                        byte[] bytes = new byte[size];
                        subtree.ReadElementContentAsBinHex(bytes, 0, size);
                        // The decoded image is copied, so the stored image does not depend on the
                        // stream, which is disposed once SetImage has run.
                        using (MemoryStream stream = new MemoryStream(bytes))
                        using (Image decoded = Image.FromStream(stream))
                        {
                            entry.SetImage(new Bitmap(decoded));
                        }
                    }
                    Images.Add(entry);

                }
            }
            // The disposed subtree leaves the reader on the IconCollection element's closing node.
            // This Read moves past that node, the loop skips anything still nested deeper, and the
            // last check consumes the end tag of the element the reader started on.
            reader.Read();
            while (reader.Depth > depth && reader.Read()) { }
            if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(Size));
            // The IconCollection element is written inside whatever element the caller has already
            // opened, matching the ReadToFollowing call in ReadXml.
            writer.WriteStartElement("IconCollection");
            writer.WriteAttributeString("Size", tc.ConvertToString(Size));
            foreach (ImageEntry image in Images)
            {
                writer.WriteStartElement("Image");  //<==== open Image tag
                byte[] bytes = GetBytes(image);
                writer.WriteAttributeString("Name", image.Name); //<=== write Name attr
                writer.WriteStartElement("Bitmap"); //<==== open Bitmap tag
                // The byte count is stored so ReadXml can allocate its buffer before decoding.
                // BinHex writes two hex characters per byte, so 3 bytes become 6 characters.
                writer.WriteAttributeString("Size", bytes.Length.ToString()); //<=== write size attr
                writer.WriteBinHex(bytes, 0, bytes.Length); //<=== write data
                writer.WriteEndElement(); //<==== close Bitmap tag
                writer.WriteEndElement();//<==== close Image tag
            }

            writer.WriteEndElement();
        }

        private static byte[] GetBytes(ImageEntry image)
        {
            using(MemoryStream ms = new MemoryStream())
            {
                // Every entry is encoded as PNG whatever its source format, so ReadXml only ever
                // decodes PNG data.
                image.GetImage().Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        #endregion
    }
}
