/*
 * Describes an image stored for the project: its id, name and type, with the picture held in a
 * LazyLoader until Image is read.
 */
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
    public class ProjectImage
    {
        private LazyLoader<Image> _image;

        public ProjectImage()
        {
            _image = new LazyLoader<Image>();
        }

        public ProjectImage(int imageId, string name, string type, LazyLoader<Image> image)
        {
            ImageId = imageId;
            Name = name;
            Type = type;
            _image = image;
        }

        /// <summary>
        /// Null until the image has been stored; RepositoryImageStore uses this to choose between
        /// creating and updating.
        /// </summary>
        public int? ImageId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }

        public Image Image
        {
            get
            {
                return _image.Value;
            }

            // Setting wraps the given picture in a new loader, replacing any pending load.
            set
            {
                _image = new LazyLoader<Image>(value);
            }
        }
    }
}
