using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// Provides validation around Repository options to ensure data integrity
    /// </summary>
    /// <typeparam name="T">An Artifact derived type</typeparam>
    public class ValidationRepositoryDecorator<T> : IModelRepository<T> where T : Artifact
    {
        private readonly IModelRepository<T>  _innerModelRepository;

        /// <summary>
        /// Create the Repository given the decorated <code>innerModelRepository</code>
        /// </summary>
        /// <param name="innerModelRepository">The inner <code>IModelRepository</code> what will be decorated to validate inputs/outputs</param>
        public ValidationRepositoryDecorator(IModelRepository<T> innerModelRepository)
        {
            // Every call forwards to this instance, so a null inner repository would fail later on
            // first use rather than here.
            if (innerModelRepository == null)
            {
                throw new ArgumentNullException("innerModelRepository");
            }

            _innerModelRepository = innerModelRepository;
        }

        /// <summary>
        /// Delete an artifact
        /// </summary>
        /// <param name="item">The Artifact to be deleted</param>
        public void Delete(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Delete rejects a Guid.Empty identifier, but the name is not checked, so an unnamed
            // item can still be deleted.
            if (item.Id == Guid.Empty)
            {
                throw new ArgumentException("item has an invalid Identifier (can not be Guid.Empty)", "item.Id");
            }

            _innerModelRepository.Delete(item);
        }

        /// <summary>
        /// Retrieve an artifact based upon the specificed GUID
        /// </summary>
        /// <param name="id">The GUID Identifier</param>
        /// <returns>Returns the full <typeparamref name="T"/> back to the client</returns>
        public T Get(Guid id)
        {
            // Guid.Empty is refused here so it never reaches the inner repository as a lookup key.
            if (id == Guid.Empty)
            {
                throw new ArgumentException("identifier is invalid (can not be Guid.Empty)", "id");
            }

            return _innerModelRepository.Get(id);
        }

        /// <summary>
        /// Retrieve an artifact based upon the specified Enterprise Architect database identifier
        /// </summary>
        /// <param name="id">Integer identifier of element</param>
        /// <returns>Returns the full <typeparamref name="T"/> back to the client</returns>
        public T Get(int id)
        {
            // Integer identifiers pass through unchecked, so zero or negative values reach the
            // inner repository as given.
            return _innerModelRepository.Get(id);
        }

        /// <summary>
        /// Save/Update an artifact
        /// </summary>
        /// <param name="item">The Artifact to be saved</param>
        public void Save(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The identifier must be set before saving, so callers assign a new Guid themselves
            // rather than relying on the store to issue one.
            if (item.Id == Guid.Empty)
            {
                throw new ArgumentException("item.Id is invalid (can not be Guid.Empty)", "item");
            }
            
            // Save alone requires a name; a null or empty name raises ArgumentNullException even
            // when the name is only an empty string.
            if (string.IsNullOrEmpty(item.Name))
            {
                throw new ArgumentNullException("item", "item.Name is null or empty");
            }

            _innerModelRepository.Save(item);
        }
    }
}
