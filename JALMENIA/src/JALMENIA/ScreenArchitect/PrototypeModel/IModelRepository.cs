/*
 * Generic store for Artifact subtypes: get by Guid or int id, save, and delete.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	public interface IModelRepository<T> where T : Artifact
	{
		void Delete(T item);

		T Get(Guid id);

		T Get(int id);

		void Save(T item);
	}
}
