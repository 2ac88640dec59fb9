/*
 * Loads, saves and deletes screens stored as elements, converting between elements and screen
 * controls through the injected converters. Each repository call runs inside a UnitOfWork; saves
 * also run in a transaction, publish progress updates, and roll back and rethrow on any exception.
 * After the unit of work closes, Save advises the linked repository of the element change and then
 * calls Screen's static added, updated or renamed notifications. Loaded screens are adjusted so
 * control names and Ids are unique within the screen.
 */
namespace ScreenArchitect.Store
{
	using System;
	using System.Drawing;
	using JALMENIA.ScreenArchitect.PrototypeModel;
	using AlviTec.EnterpriseArchitect.API;
	using AlviTec.EnterpriseArchitect.API.Models;
	using AlviTec.EnterpriseArchitect.API.Repositories;
	using AlviTec.EnterpriseArchitect.API.Session;
	using Castle.Core.Logging;
	using JALMENIA.EnterpriseArchitect.Core;
	using EventPublisher;
	using ScreenArchitect.Core.Store;
	using ScreenArchitect.Core.Store.ControlBuilder;
	using ScreenArchitect.Store.ControlBuilder;
	using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
	using JALMENIA.Commons;
	using Package = JALMENIA.ScreenArchitect.PrototypeModel.Package;

	public class ScreenModelRepository : IModelRepository<Screen>
	{
		private readonly IControlToElementConverter _controlToElementConverter;
		private readonly IElementRepository _elementRepository;
		private readonly IElementToControlConverter _elementToControlConverter;
		private readonly IEventPublisher _eventPublisher;
		private readonly IPackageRepository _packageRepository;
		private readonly IEnterpriseArchitectLink _link;
		/// <summary>
		/// NullLogger makes the debug logging in the deduplication steps a no-op until another
		/// logger is assigned.
		/// </summary>
		private ILogger _logger = NullLogger.Instance;

		public ScreenModelRepository(IEnterpriseArchitectLink link,
			IElementToControlConverter elementToControlConverter,
			IControlToElementConverter controlToElementConverter,
			IElementRepository elementRepository,
			IPackageRepository packageRepository,
			IEventPublisher eventPublisher)
		{
			if (link == null) throw new ArgumentNullException("link");
			if (elementToControlConverter == null) throw new ArgumentNullException("elementToControlConverter");
			if (controlToElementConverter == null) throw new ArgumentNullException("controlToElementConverter");
			if (elementRepository == null) throw new ArgumentNullException("elementRepository");
			if (packageRepository == null) throw new ArgumentNullException("packageRepository");
			if (eventPublisher == null) throw new ArgumentNullException("eventPublisher");

			_link = link;
			_packageRepository = packageRepository;
			_eventPublisher = eventPublisher;

			_elementRepository = elementRepository;

			_elementToControlConverter = elementToControlConverter;
			_controlToElementConverter = controlToElementConverter;
		}

		public ILogger Logger
		{
			get { return _logger; }
			set { _logger = value; }
		}

		/// <summary>
		/// The element is deleted and flushed before the removed notification; the screen's
		/// InternalKey is then cleared, so a later Save takes the create path.
		/// </summary>
		public void Delete(Screen item)
		{
			ValidateElementId(item);

			Element element;
			using(var unitOfWork = UnitOfWork.Start())
			{
				element = _elementRepository.Get((Guid)item.InternalKey);
				_elementRepository.Delete(element);
				unitOfWork.Flush();
			}

			Screen.OnRemoved(this, item);

			item.InternalKey = null;
		}

		/// <summary>
		/// Returns null when no element has this artifact id, skipping conversion.
		/// </summary>
		public Screen Get(Guid id)
		{
			Element element;
			Screen screen;
			using(var unitOfWork = UnitOfWork.Start())
			{
				element = _elementRepository.GetElementByArtifactId(id);
				screen = element == null ? null : CreateScreen(element);
			}

			return screen;
		}

		/// <summary>
		/// Looks the element up by its numeric id and converts it while the unit of work is still
		/// open.
		/// </summary>
		public Screen Get(int id)
		{
			Element element;
			Screen screen;
			using(var unitOfWork = UnitOfWork.Start())
			{
				element = _elementRepository.Get(id);
				screen = CreateScreen(element);
			}

			return screen;
		}

		public void Save(Screen item)
		{
			bool createdNewElement = false;
			bool renamed = false;
			string oldName = null;
			Element element;

			// Size is checked before any unit of work starts, so a width or height of zero or
			// less, for example 0 x 300, throws without touching the store.
			if (item.Size.Width <= 0) throw new ArgumentException("screen width must be greater then 0");
			if (item.Size.Height <= 0) throw new ArgumentException("screen height must be greater then 0");

			using (var unitOfWork = UnitOfWork.Start())
			{
				using (var transaction = unitOfWork.BeginTransaction())
				{
					try
					{
						ValidateElementId(item);

						_eventPublisher.PublishEvent<SaveScreenProgressUpdate>(new SaveScreenProgressUpdate { Completed = false, Screen = item, Message = "Converting screen to elements..." });
						element = SaveCore(item, out createdNewElement, out renamed, out oldName);

						_eventPublisher.PublishEvent<SaveScreenProgressUpdate>(new SaveScreenProgressUpdate { Completed = false, Screen = item, Message = "Commiting screen changes..." });
						transaction.Commit();

						item.InternalKey = element.Guid;
						_eventPublisher.PublishEvent<SaveScreenProgressUpdate>(new SaveScreenProgressUpdate { Completed = true, Screen = item, Message = "Save completed" });
					}
					catch
					{
						transaction.Rollback();
						throw;
					}
					finally
					{
						// The session is cleared both after a commit and when the exception is
						// rethrown.
						UnitOfWork.CurrentSession.Clear();
					}
				}
			}

			// Change advice is sent only once the unit of work has closed after a successful
			// commit.
			var repo = (EA.IDualRepository)_link.Repository;
			repo.AdviseElementChange(element.Id);

			// Exactly one of added or updated is raised; renamed is raised in addition when
			// SaveCore saw a name change.
			if (createdNewElement) Screen.OnAdded(this, item);
			else Screen.OnUpdated(this, item);

			if (renamed)
			{
				Screen.OnRenamed(this, oldName, item);
			}
		}

		/// <summary>
		/// Uses the existing element when InternalKey resolves to one; a key that is null or no
		/// longer found leads to creating a new element. Rename detection compares the stored and
		/// current names case-sensitively, so changing Login to login counts as a rename.
		/// </summary>
		private Element SaveCore(Screen item, out bool createdNewElement, out bool renamed, out string oldName)
		{
			Element element = null;

			createdNewElement = false;
			renamed = false;
			oldName = null;
			if (item.InternalKey != null)
			{
				element = _elementRepository.Get((Guid)item.InternalKey);
			}

			if (element == null)
			{
				element = CreateElementFromScreen(item);
				createdNewElement = true;
			}
			else
			{
				if (element.Name != item.Name)
				{
					renamed = true;
					oldName = element.Name;
				}

				UpdateElementFromScreen(item, element);
			}

			return element;
		}


		private Element CreateElementFromScreen(Screen item)
		{
			// The screen must reference a package with an InternalKey; a package without a parent
			// is the model root and cannot hold screens, and a package that is not found throws
			// too.
			var package = _packageRepository.Get((Guid)item.Package.InternalKey);
			if (package != null)
			{
				if (package.Parent == null) throw new ApplicationException(
					string.Format(
						"Failed to create screen with name: {0} in package with identifier: {1}, because package is a model."
						, item.Name, package.Guid));

				Element element = _controlToElementConverter.CreateElement(package, item);
				if (string.IsNullOrEmpty(element.Name)) throw new Exception("Name has not been assgined");
				_elementRepository.Save(element);
				// The new Guid is assigned to the screen here already, before Save sets it again
				// after the commit.
				item.InternalKey = element.Guid;
				return element;
			}

			throw new ApplicationException(string.Format("Failed to create empty screen with name: {0}, could not find a package with the identifier: {1}", item.Name, item.Package.InternalKey));
		}

		private void UpdateElementFromScreen(Screen sourceScreen, Element destinationElement)
		{
			_controlToElementConverter.BuildElement(destinationElement, sourceScreen);
		}

		private Screen CreateScreen(Element element)
		{
			var screen = (Screen)_elementToControlConverter.Convert(element);
			// A missing tree position becomes sort order 0.
			screen.SortOrder = element.TreePosition ?? 0;
			screen.InternalKey = element.Guid;

			screen.Package = BuildPackage(element.Package);

			// Names are deduplicated before Ids, and both passes walk every control nested inside
			// container controls.
			RenameControlsWithDuplicateNames(screen);
			GenerateUniqueIdentifiersForControls(screen);

			return screen;
		}

		/// <summary>
		/// Maps a store package to a model package; Parent comes from a delegate that opens its own
		/// unit of work each time it runs and builds the parent the same way, recursively.
		/// </summary>
		private Package BuildPackage(AlviTec.EnterpriseArchitect.API.Models.Package package)
		{
			var value = new Package()
			{
				InternalKey = package.Guid,
				Name = package.Name,
				PackageId = package.Id,
				SortOrder = package.TreePosition ?? 0
			};
			value.SetProperty<Package>("Parent", () => GetParentPackage(package));
			return value;
		}

		private Package GetParentPackage(AlviTec.EnterpriseArchitect.API.Models.Package package)
		{
			using (UnitOfWork.Start())
			{
				var model = _packageRepository.GetParentForPackage(package.Id);
				return (model == null) ? null : BuildPackage(model);
			}
		}

		/// <summary>
		/// Groups all nested controls by name; in each group the first control keeps its name and
		/// the rest get names from a UniqueNamingCollection seeded with every existing name. For
		/// example, with three controls named Button the first is unchanged and the other two are
		/// renamed.
		/// </summary>
		private void RenameControlsWithDuplicateNames(Screen screen)
		{
			var result = screen.Controls
				.WalkTree(c => (c as ContainerControl) != null ? ((ContainerControl)c).Controls : null);
			var dic = result.CollectByKey(c => c.Name);

			var namingCollection = new UniqueNamingCollection(dic.Keys);
			foreach (var kvp in dic)
			{
				var list = kvp.Value;
				if (list.Count > 1)
				{
					for (var i = 1; i < list.Count; i++)
					{
						var control = list[i];
						var uniqueName = namingCollection.GetUniqueName(list[i].Name);
						Logger.DebugFormat("Getting unique name for control id: {0}, internal key: {1}, named: {2}, new name: {3}"
							, control.Id, control.InternalKey, control.Name, uniqueName);
						control.Name = uniqueName;
					}
				}
			}
		}

		/// <summary>
		/// Same grouping by Id: for each repeated Id the first control keeps it and every later one
		/// gets a fresh Guid, so two controls sharing an Id end up distinct.
		/// </summary>
		private void GenerateUniqueIdentifiersForControls(Screen screen)
		{
			var result = screen.Controls
				.WalkTree(c => (c as ContainerControl) != null ? ((ContainerControl)c).Controls : null);

			var dic = result.CollectByKey(c => c.Id);
			foreach (var kvp in dic)
			{
				var list = kvp.Value;
				if (list.Count > 1)
				{
					for (var i = 1; i < list.Count; i++)
					{
						var control = list[i];
						var uniqueId = Guid.NewGuid();
						Logger.DebugFormat("Generating unque id for component, old id: {0}, internal key: {1}, named: {2}, new name: {3}",
							control.Id, control.InternalKey, control.Name, uniqueId);
						control.Id = uniqueId;
					}
				}
			}
		}

		/// <summary>
		/// Accepts a screen that has either an InternalKey or a package; it throws only when both
		/// are null.
		/// </summary>
		private void ValidateElementId(Screen screen)
		{
			if (screen.InternalKey == null && screen.Package == null) throw new ValidationException("Screen must be assigned a valid internal _key, or package reference");
		}
	}

}
