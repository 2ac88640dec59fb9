/*
 * Serializes and deserializes designer components through the provider's
 * ComponentSerializationService. Work on controls is marshalled onto a UI thread with Invoke.
 * Serialize collects all objects into a single closed store, and Deserialize accepts only such a
 * store. After restoring, any component whose ArtifactId matches another component in the designer
 * host's container gets a new random id, and nested collections are walked too.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
    public class DesignerSerializationService : IDesignerSerializationService
    {
        private readonly IServiceProvider _serviceProvider;

        public DesignerSerializationService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        #region IDesignerSerializationService Members

        public ICollection Deserialize(object serializationData)
        {
            // Any input that is not a SerializationStore, null included, raises
            // ArgumentNullException with an explanatory message.
            var store = serializationData as SerializationStore;

            if (store == null)
            {
                throw new ArgumentNullException(
                    "serializationData",
                    "serializationData is not a valid SerializationStore instance");
            }

            var serializationService = (ComponentSerializationService) _serviceProvider.GetService(
                                                                           typeof (ComponentSerializationService));

            // Deserialization is marshalled onto the view's thread only when the provider itself
            // is a HostSurface whose view is a Control; otherwise it runs on the calling thread.
            var hostSurface = _serviceProvider as HostSurface;
            var control = hostSurface == null ? null : hostSurface.View as Control;

            ICollection items = null;
            if (control != null)
            {
                // Invoke blocks until the lambda finishes, so items is assigned before it is read
                // below.
                control.Invoke(new Commons.Proc(() => items = serializationService.Deserialize(store)));
            }
            else
            {
                items = serializationService.Deserialize(store);
            }

            // reallocate unique guids if the id is already in use 
            if (items != null)
            {
                AllocateUniqueArtifactIdentifiers(items);
            }

            return items;
        }

        public object Serialize(ICollection objects)
        {
            var serializationService = (ComponentSerializationService) _serviceProvider.GetService(
                                                                           typeof (ComponentSerializationService));

            // One store holds every object; it is closed after the loop and then returned.
            var store = serializationService.CreateStore();
            foreach (var value in objects)
            {
                var control = value as Control;
                if (control != null)
                {
                    // Controls go through Serialize on their own thread; all other values use
                    // SerializeAbsolute on the calling thread.
                    control.Invoke(new Proc(() => serializationService.Serialize(store, value)));
                }
                else
                {
                    serializationService.SerializeAbsolute(store, value);
                }
            }
            store.Close();
            return store;
        }

        #endregion

        /// <summary>
        /// Reallocates GUIDs for all components that don't have a unique artifact id
        /// </summary>
        /// <param name="components">All components that were deserialized</param>
        private void AllocateUniqueArtifactIdentifiers(ICollection components)
        {
            // Elements that are neither components nor collections are ignored.
            foreach (var obj in components)
            {
                var comp = obj as IComponent;
                if (comp != null)
                {
                    AllocateUniqueArtifactIdentifier(comp);
                }
                else
                {
                    var childItems = obj as ICollection;
                    if (childItems != null)
                    {
                        AllocateUniqueArtifactIdentifiers(childItems);
                    }
                }
            }
        }

        private void AllocateUniqueArtifactIdentifier(IComponent component)
        {
            var artifactReference = component as IArtifactReference;
            if (artifactReference != null && !IsArtifactIdUnique(artifactReference))
            {
                // we do not check for possible guid collissions as the chance is too small
                artifactReference.ArtifactId = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Compares against every IArtifactReference in the host container except the same
        /// instance. Pasting a copy with id X while the original with X is in the container returns
        /// false, and the copy gets a new Guid.
        /// </summary>
        private bool IsArtifactIdUnique(IArtifactReference artifactRef)
        {
            if (artifactRef == null)
            {
                throw new ArgumentNullException("artifactRef");
            }

            var host = (IDesignerHost)_serviceProvider.GetService(typeof(IDesignerHost));

            foreach (IComponent aComponent in host.Container.Components)
            {
                var otherArtifactRef = aComponent as IArtifactReference;
                if (otherArtifactRef != null)
                {
                    if (!ReferenceEquals(otherArtifactRef, artifactRef))
                    {
                        // compare with this component            
                        if (artifactRef.ArtifactId == otherArtifactRef.ArtifactId)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
