/*
 * Stores project images in the image repository and reads them back. Reads wrap each repository
 * record in a ProjectImage whose picture is decoded from the stored bytes only when first read.
 * SaveImage checks the name, picture and type and encodes the picture as PNG. It then updates the
 * record named by ImageId, or creates a new record and writes its id back into the ProjectImage.
 * Each write is flushed through the current unit of work straight after saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
    /// <summary>
    /// In this file Image means the repository model type; the drawing type is written out in full
    /// as System.Drawing.Image.
    /// </summary>
    public class RepositoryImageStore : IImageStore
    {
        private readonly IImageRepository _imageRepository;

        public RepositoryImageStore(IImageRepository imageRepository)
        {
            if (imageRepository == null)
            {
                throw new ArgumentNullException("imageRepository");
            }

            _imageRepository = imageRepository;
        }

        public ProjectImage FindImage(string fileName)
        {
            // A null or empty name throws, and a name with no match returns null.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            Image image = _imageRepository.TryFindFirstWithName(fileName);

            if (image == null)
            {
                return null;
            }

            return CreateProjectImage(image);
        }

        public ProjectImage FindImage(int imageId)
        {
            // Returns null when Get finds no record for the id.
            Image image = _imageRepository.Get(imageId);
            return image == null ? null : CreateProjectImage(image);
        }

        public void SaveImage(ProjectImage projectImage)
        {
            if (string.IsNullOrEmpty(projectImage.Name))
            {
                throw new ArgumentNullException("projectImage", "projectImage.Name is null");
            }
            if (projectImage.Image == null)
            {
                throw new ArgumentNullException("projectImage", "projectImage.Image is null");
            }
            if (string.IsNullOrEmpty(projectImage.Type))
            {
                throw new ArgumentNullException("projectImage", "projectImage.Type is null");
            }

            // The picture is always encoded as PNG, whatever the Type string says.
            var memoryStream = new MemoryStream();
            projectImage.Image.Save(memoryStream, ImageFormat.Png);
            byte[] imageContents = memoryStream.ToArray();

            // A null ImageId means the image has never been stored.
            if (projectImage.ImageId != null)
            {
                UpdateImage(projectImage, imageContents);
            }
            else
            {
                CreateImage(projectImage, imageContents);
            }
        }

        public List<ProjectImage> GetImages()
        {
            return _imageRepository.FindAll().Select(image => CreateProjectImage(image)).ToList();
        }

        private ProjectImage CreateProjectImage(Image image)
        {
            // The delegate captures the record, so its Contents bytes are decoded only when
            // ProjectImage.Image is first read.
            var lazyImage = new LazyLoader<System.Drawing.Image>(() => System.Drawing.Image.FromStream(new MemoryStream(image.Contents)));
            return new ProjectImage(image.Id, image.Name, image.Type, lazyImage);
        }

        private void UpdateImage(ProjectImage projectImage, byte[] imageContents)
        {
            Image image;
            // Loads the stored record, then overwrites its contents, name and type before saving.
            image = _imageRepository.Get(projectImage.ImageId.Value);
            image.Contents = imageContents;
            image.Name = projectImage.Name;
            image.Type = projectImage.Type;
            _imageRepository.Save(image);
            UnitOfWork.Current.Flush();
        }

        private void CreateImage(ProjectImage projectImage, byte[] imageContents)
        {
            Image image;
            image = new Image
                        {
                            Contents = imageContents,
                            Name = projectImage.Name,
                            Type = projectImage.Type
                        };
            _imageRepository.Save(image);
            UnitOfWork.Current.Flush();
            // The generated id is copied back after the flush, so a later SaveImage of the same
            // object updates this record instead of adding another.
            projectImage.ImageId = image.Id;
        }
    }
}
