/*
 * Exposes one Enterprise Architect repository, opened from a file or a database connection string,
 * as queryable entity sets plus save, update and delete operations, all routed through the
 * NHibernate session of the current unit of work. That unit of work is held in Utility.Local.Data
 * under this project instance as the key. Callers either call CreateUnitOfWork themselves or wrap
 * work in Transactional, which reuses an open unit of work or creates and disposes a temporary
 * one. The name-list methods merge values from lookup tables, element columns and requirement rows
 * into one filtered, de-duplicated, sorted list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Orm;
using AlviTec.EnterpriseArchitect.API.Orm.Linq;
using AlviTec.EnterpriseArchitect.API.Session;
using AlviTec.EnterpriseArchitect.API.Transactions;
using AlviTec.EnterpriseArchitect.API.Utility;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using log4net;

namespace AlviTec.EnterpriseArchitect.API.Projects {
    public class Project : IProject, IDisposable {
        #region LogStuff

        private static readonly ILog Logger = LogManager.GetLogger(typeof (Project));

        #endregion

        private readonly StoreConnector _connector = new StoreConnector();

        private DbType _databaseType;

        public DbType DatabaseType {
            get { return _databaseType; }
        }

        public bool ShowSql {
            get { return _connector.ShowSql; }
            set { _connector.ShowSql = value; }
        }

        public string ProxyFactoryFactoryClass {
            get { return _connector.ProxyFactoryFactoryClass; }
            set { _connector.ProxyFactoryFactoryClass = value; }
        }

        public IUnitOfWork CurrentUnitOfWork {
            // The slot is keyed by this instance, so two Project objects each track their own unit
            // of work.
            get { return Utility.Local.Data[this] as IUnitOfWork; }
            private set { Utility.Local.Data[this] = value; }
        }

        /// <summary>
        /// Every save, update, delete and query below ends up here, so all of them need a unit of
        /// work opened first; otherwise this throws InvalidOperationException.
        /// </summary>
        private ISession Session {
            get {
                if (CurrentUnitOfWork == null) {
                    throw new InvalidOperationException("Can not invoke method, not currently within a unit of work");
                }
                return CurrentUnitOfWork.Session;
            }
        }

        public IQueryable<StatusType> StatusTypes {
            get { return Queryable<StatusType>(); }
        }

        public IQueryable<Xref> Xrefs {
            get { return Queryable<Xref>(); }
        }

        public IQueryable<PackageXref> PackageXrefs {
            get { return Queryable<PackageXref>(); }
        }

        public void OpenFile(string fileName) {
            _connector.ConnectTo(fileName);
        }

        /// <summary>
        /// The EA connection string is split into a DbType and a cleaned provider connection string
        /// before being handed to the two-argument overload.
        /// </summary>
        public void OpenDatabase(string eaConnectionString) {
            if (Logger.IsDebugEnabled) {
                Logger.Debug("Connecting to database with EA connection string");
            }
            DbType databaseType = OleDbHelper.GetDbTypeFromEaConnectionString(eaConnectionString);
            string connectionString = OleDbHelper.CleanConnectionString(eaConnectionString);

            if (Logger.IsDebugEnabled) {
                Logger.DebugFormat("Connection string translated, DbType: {0}", databaseType);
            }
            OpenDatabase(connectionString, databaseType);
        }

        public void OpenDatabase(string connectionString, DbType databaseType) {
            _connector.ConnectTo(connectionString, databaseType);
            // The type is recorded only after ConnectTo returns, so a failed connection leaves the
            // previous DatabaseType in place; OpenFile never changes it.
            _databaseType = databaseType;
        }

        /// <summary>
        /// Only one unit of work per project may be open at a time; nesting throws instead of
        /// stacking sessions.
        /// </summary>
        public IUnitOfWork CreateUnitOfWork() {
            if (CurrentUnitOfWork != null) {
                throw new Exception("A unit of work already exists, you can not created nested units of work");
            }

            // ClearCurrentUnitOfWork is handed to the factory so the unit of work can empty this
            // project's slot; if the slot stayed filled, every later CreateUnitOfWork would throw.
            var unitOfWork = _connector.UnitOfWorkFactory.CreateLocal(ClearCurrentUnitOfWork);
            CurrentUnitOfWork = unitOfWork;

            return unitOfWork;
        }

        private void ClearCurrentUnitOfWork() {
            CurrentUnitOfWork = null;
        }

        /// <summary>
        /// Ownership follows hasUow: if the caller already had a unit of work it is left open for
        /// them, otherwise one is created here and disposed in finally even when the action throws.
        /// </summary>
        public void Transactional(Action action) {
            var hasUow = (CurrentUnitOfWork != null);
            var uow = CurrentUnitOfWork ?? CreateUnitOfWork();
            try {
                With.Transaction(IsolationLevel.ReadCommitted, uow, action);
            }
            finally {
                if (!hasUow) {
                    uow.Dispose();
                }
            }
        }

        /// <summary>
        /// Same ownership rule as the Action overload; the project passes itself to the action so
        /// callers can use the IProject members inside the transaction.
        /// </summary>
        public void Transactional(Action<IProject> action) {
            var hasUow = (CurrentUnitOfWork != null);
            var uow = CurrentUnitOfWork ?? CreateUnitOfWork();
            try {
                With.Transaction(IsolationLevel.ReadCommitted, uow, () => action(this));
            }
            finally {
                if (!hasUow) {
                    uow.Dispose();
                }
            }
        }

        public void Close() {
            _connector.Disconnect();
        }

        public IQueryable<Element> Elements {
            get { return Queryable<Element>(); }
        }

        public IQueryable<Package> Packages {
            get { return Queryable<Package>(); }
        }

        public IQueryable<Connector> Connectors {
            get { return Queryable<Connector>(); }
        }

        public IQueryable<RequirementType> RequirementTypes {
            get { return Queryable<RequirementType>(); }
        }

        /// <summary>
        /// Clears the slot and disposes the connector, but does not dispose an open unit of work
        /// itself.
        /// </summary>
        public void Dispose() {
            CurrentUnitOfWork = null;
            _connector.Dispose();
        }

        /// <summary>
        /// Save, like the Update and Delete methods below, only reaches the session; writes go to
        /// the database when the surrounding transaction commits.
        /// </summary>
        public void AddToPackages(Package package) {
            Session.Save(package);
        }

        public void AddToElements(Element element) {
            Session.Save(element);
        }

        public void AddToConnectors(Connector connector) {
            Session.Save(connector);
        }

        public void AddToRequirementTypes(RequirementType type) {
            Session.Save(type);
        }

        public void AddToStatusTypes(StatusType type) {
            Session.Save(type);
        }

        public void AddToXrefs(Xref xref) {
            Session.Save(xref);
        }

        public void AddToPackageXrefs(PackageXref packageXref) {
            Session.Save(packageXref);
        }

        public void Delete(Package package) {
            Session.Delete(package);
        }

        public void Delete(Element element) {
            Session.Delete(element);
        }

        public void Delete(Connector connector) {
            Session.Delete(connector);
        }

        public void Delete(RequirementType type) {
            Session.Delete(type);
        }

        public void Delete(StatusType type) {
            Session.Delete(type);
        }

        public void Delete(Xref xref) {
            Session.Delete(xref);
        }

        public void Delete(PackageXref packageXref) {
            Session.Delete(packageXref);
        }

        /// <summary>
        /// The session is fetched through the lambda rather than here, so building the query does
        /// not yet require a unit of work.
        /// </summary>
        private IQueryable<T> Queryable<T>() {
            return new Query<T>(new QueryProvider<T>(() => Session));
        }

        public void Update(Package package) {
            Session.Update(package);
        }

        public void Update(Element element) {
            Session.Update(element);
        }

        public void Update(Connector connector) {
            Session.Update(connector);
        }

        public void Update(RequirementType type) {
            Session.Update(type);
        }

        public void Update(StatusType type) {
            Session.Update(type);
        }

        public void Update(Xref xref) {
            Session.Update(xref);
        }

        public void Update(PackageXref packageXref) {
            Session.Update(packageXref);
        }

        public Element GetElementForPackage(Package package) {
            // Root model packages are rejected up front; other packages are matched to their
            // element by sharing the same Guid.
            if (package.IsModel) {
                throw new Exception("Models do not have an associated Element in Enterprise Architect");
            }
            return Elements.First(e => e.Guid == package.Guid);
        }

        public string ConnectionString {
            get { return _connector.ConnectionString; }
        }

        /// <summary>
        /// Running inside Transactional lets callers use this with or without an open unit of work;
        /// the result is assigned from within the lambda.
        /// </summary>
        public IList<String> GetAllStatusTypeNames() {
            IList<String> statusTypes = null;
            Transactional(() => {
                var statusTypeNames = StatusTypes.Select(s => s.Name).ToList();

                // Status types are also scattered across the elements and not seeded as status types in the database.
                // This adds the scattering in database and adds them to the list of status types if they are unique.
                var elementStatuses = Elements.Where(e => (e.Status != null)).Select(e => e.Status).Distinct().ToList();

                // Requirements has the Status property, and elements may also contain the status, so need to combine all the status types
                var requirementStatuses = Session.CreateCriteria<Requirement>()
                    .Add(Restrictions.IsNotNull("Status"))
                    .SetProjection(Projections.Distinct(Projections.Property("Status"))).List<String>();

                // Example: lookup rows ["Approved"], element statuses ["Proposed", "Approved",
                // ""], requirement statuses ["Validated"] give ["Approved", "Proposed",
                // "Validated"]: the empty value is filtered and the duplicate collapsed before
                // sorting.
                statusTypes = statusTypeNames
                    .Concat(elementStatuses)
                    .Concat(requirementStatuses)
                    .Where(val => (!string.IsNullOrEmpty(val)))
                    .Distinct()
                    .OrderBy(key => key).ToList();
            });
            return statusTypes;
        }


        public IList<String> GetAllRequirementTypeNames() {
            IList<String> requirementTypes = null;
            Transactional(() => {
                var requirementTypeNames = RequirementTypes.Select(s => s.Name).ToList();

                // Requirement types are also held as the stereotype of requirement elements.
                var elementReqTypes = Elements.Where(e => (e.Stereotype != null) && (e.Type == "Requirement")).Select(e => e.Stereotype).Distinct().ToList();

                // Requirements has the Type property, so need to combine all the requirement types
                var requirementTypeValues = Session.CreateCriteria<Requirement>()
                    .Add(Restrictions.IsNotNull("Type"))
                    .SetProjection(Projections.Distinct(Projections.Property("Type"))).List<String>();


                requirementTypes = requirementTypeNames
                    .Concat(elementReqTypes)
                    .Concat(requirementTypeValues)
                    .Where(val => (!string.IsNullOrEmpty(val)))
                    .Distinct()
                    .OrderBy(key => key).ToList();
            });

            return requirementTypes;
        }

        /// <summary>
        /// A new array is returned on each call, so callers can combine it without sharing state;
        /// its order does not matter because the results are sorted afterwards.
        /// </summary>
        private static string[] GetHighLowMediumList() {
            return new string[] { "High", "Low", "Medium" };
        }

        public IList<String> GetAllPriorityNames() {
            IList<String> priorityNames = null;
            Transactional(() => {
                // Hard coded values by EA
                var priorityList = GetHighLowMediumList();

                // Requirements has the Priority property, and elements may also contain the priority, so need to combine all the names
                var requirementPriorities = Session.CreateCriteria<Requirement>()
                    .Add(Restrictions.IsNotNull("Priority"))
                    .SetProjection(Projections.Distinct(Projections.Property("Priority"))).List<String>();
                // On requirement elements the priority is read from PrivateData2; Distinct runs in
                // memory after ToList, and the final Distinct below removes overlaps across all
                // three sources.
                var elementPriorities = Elements.Where(e => (e.PrivateData2 != null) && (e.Type == "Requirement")).Select(e => e.PrivateData2).ToList().Distinct();

                priorityNames = priorityList
                    .Concat(requirementPriorities)
                    .Concat(elementPriorities)
                    .Where(val => (!string.IsNullOrEmpty(val)))
                    .Distinct()
                    .OrderBy(key => key).ToList();
            });
            return priorityNames;
        }

        public IList<String> GetAllDifficultyNames() {
            IList<String> difficultyNames = null;
            Transactional(() => {
                // Hard coded values by EA
                var difficultyList = GetHighLowMediumList();

                // Requirements has the Difficulty property, and elements may also contain the Difficulty, so need to combine all the names
                var requirementDifficulties = Session.CreateCriteria<Requirement>()
                    .Add(Restrictions.IsNotNull("Difficulty"))
                    .SetProjection(Projections.Distinct(Projections.Property("Difficulty"))).List<String>();
                // Difficulty is read from PrivateData3 of requirement elements, in the same way as
                // priority above.
                var elementDifficulties = Elements.Where(e => (e.PrivateData3 != null) && (e.Type == "Requirement")).Select(e => e.PrivateData3).ToList().Distinct();

                difficultyNames = difficultyList
                    .Concat(requirementDifficulties)
                    .Concat(elementDifficulties)
                    .Where(val => (!string.IsNullOrEmpty(val)))
                    .Distinct()
                    .OrderBy(key => key).ToList();
            });
            return difficultyNames;
        }

        /// <summary>
        /// Top-level packages are those with no Parent reference or with a raw Parent_ID column of
        /// 0; unlike the name lists, this is not wrapped in Transactional, so it needs an open unit
        /// of work.
        /// </summary>
        public IList<Package> Models {
            get{
                return Session.CreateCriteria<Package>()
                                .Add(Restrictions.Or(
                                        Restrictions.IsNull("Parent"),
                                        Expression.Sql("Parent_ID=0")
                                     )).List<Package>();
            }
        }
    }
}
