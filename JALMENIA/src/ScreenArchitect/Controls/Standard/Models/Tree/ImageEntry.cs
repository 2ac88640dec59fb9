/*
 * Holds one named icon bitmap and a 16 x 16 thumbnail, which is made on first read and dropped
 * whenever SetImage replaces the bitmap.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using ScreenArchitect.Controls.Standard.Design.Tree;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ScreenArchitect.Controls.Standard.Models.Tree
{
    [Serializable]
    public class ImageEntry : IDisposable
    {
        private Image _image;
        private Image _thumbnail;
        public string Name { get; set; }

        public Image Thumbnail
        {
            get
            {
                if (_thumbnail == null)
                {
                    // The abort callback that GetThumbnailImage requires always returns false.
                    // Reading Thumbnail or Size before SetImage throws, because _image is null.
                    _thumbnail = _image.GetThumbnailImage(16, 16, () => false, IntPtr.Zero);                    
                }
                return _thumbnail;
            }
        }

        public string Size
        {
            get
            {
                // For a 32 by 24 bitmap this gives "32 x 24".
                return string.Format("{0} x {1}", _image.Width, _image.Height);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // After the first call both fields are null, so a second call does nothing; the
            // finally block clears them even if a Dispose call throws.
            if (_image != null)
            {
                try
                {
                    _image.Dispose();
                    if(_thumbnail != null)
                    {
                        _thumbnail.Dispose();
                    }
                }
                finally
                {
                    _image = null;
                    _thumbnail = null;
                }
            }
        }

        #endregion


        public void SetImage(Image image)
        {
            _image = image;
            _thumbnail = null;
        }

        public Image GetImage()
        {
            return _image;
        }

        public ImageEntry DeepClone()
        {

            ImageEntry clone = new ImageEntry {Name = Name};
            // Image.Clone gives the copy its own bitmap, so disposing either entry leaves the
            // other usable.
            clone.SetImage((Image) _image.Clone());
            return clone;
        }
    }
}
