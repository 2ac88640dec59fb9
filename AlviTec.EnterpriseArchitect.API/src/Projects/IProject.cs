/*
 * Contract for one open Enterprise Architect repository. It is opened from a file name or a
 * database connection string, exposes each stored entity kind as an IQueryable, and takes add,
 * update and delete calls for each kind. CreateUnitOfWork and the Transactional overloads, which
 * take an action to run, are the interface's means of grouping work, while Close and Dispose end
 * its use.
 */
using System;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Orm;
using AlviTec.EnterpriseArchitect.API.Session;
using System.Linq;

namespace AlviTec.EnterpriseArchitect.API.Projects
{
    public interface IProject : IDisposable
    {
        IQueryable<Element> Elements { get; }
        IQueryable<Package> Packages { get; }
        IQueryable<Connector> Connectors { get; }
        IQueryable<RequirementType> RequirementTypes { get; }
        IQueryable<StatusType> StatusTypes { get; }
        IQueryable<Xref> Xrefs { get; }
        IQueryable<PackageXref> PackageXrefs { get; }

        void OpenFile(string fileName);
        /// <summary>
        /// Takes an Enterprise Architect connection string of the form name ---
        /// DBType=n;Connect=..., as OleDbHelper.CreateEaConnectionString builds it.
        /// </summary>
        void OpenDatabase(string eaConnectionString);
        /// <summary>
        /// Takes a bare connection string, with the database kind passed separately rather than
        /// read from a DBType= part.
        /// </summary>
        void OpenDatabase(string connectionString, DbType databaseType);
        IUnitOfWork CreateUnitOfWork();
        void Transactional(Action action);
        /// <summary>
        /// This overload hands the project itself to the action.
        /// </summary>
        void Transactional(Action<IProject> action);
        void Close();
        void AddToPackages(Package package);
        void AddToElements(Element element);
        void AddToConnectors(Connector connector);
        void AddToRequirementTypes(RequirementType type);
        void AddToStatusTypes(StatusType type);
        void AddToXrefs(Xref xref);
        void AddToPackageXrefs(PackageXref packageXref);
        void Delete(Package package);
        void Delete(Element element);
        void Delete(Connector connector);
        void Delete(RequirementType type);
        void Delete(StatusType type);
        void Delete(Xref xref);
        void Delete(PackageXref packageXref);
        void Update(Package package);
        void Update(Element element);
        void Update(Connector connector);
        void Update(RequirementType type);
        void Update(StatusType type);
        void Update(Xref xref);
        void Update(PackageXref packageXref);
        /// <summary>
        /// IPackageRepository declares the same lookup.
        /// </summary>
        Element GetElementForPackage(Package package);
        string ConnectionString { get; }
        IList<string> GetAllStatusTypeNames();
        IList<string> GetAllRequirementTypeNames();
        IList<string> GetAllPriorityNames();
        IList<string> GetAllDifficultyNames();
        IList<Package> Models { get; }
        /// <summary>
        /// Gets the unit of work bound to the current executing context.  Prefer
        /// sending the unit of work via method parameters, not relying on this object.
        /// </summary>
        IUnitOfWork CurrentUnitOfWork { get; }
        DbType DatabaseType { get; }
    }
}
