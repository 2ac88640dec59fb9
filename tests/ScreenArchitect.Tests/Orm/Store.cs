/*
 * Test helpers that open either of two repositories, find the root package named Model, create
 * uniquely named packages under it and read single numbers back with raw SQL.
 */
using System;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Orm;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using AlviTec.EnterpriseArchitect.API.Transactions;
using AlviTec.EnterpriseArchitect.API.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScreenArchitect.Tests.Orm
{
    /// <summary>
    /// The two repositories that .ci/setup creates, named the way the host names DBMS repositories.
    /// </summary>
    public static class Store
    {
        public const string Postgres = "Screens --- DBType=4;Connect=Provider=MSDASQL.1;Persist Security Info=False;Data Source=screenarchitect_pg";
        public const string MySql = "Screens --- DBType=0;Connect=Provider=MSDASQL.1;Persist Security Info=False;Data Source=screenarchitect_mysql";

        /// <summary>
        /// Theory data, so a test that takes it runs once against each repository.
        /// </summary>
        public static readonly TheoryData<string> Both = new TheoryData<string> { Postgres, MySql };

        /// <summary>
        /// Connects as the add-in does when the host opens a project.
        /// </summary>
        public static StoreConnector Connect(string repository)
        {
            var connector = new StoreConnector();
            // The connection string and the database type are both derived from the same
            // host-style repository string.
            connector.ConnectTo(OleDbHelper.CleanConnectionString(repository), OleDbHelper.GetDbTypeFromEaConnectionString(repository));
            return connector;
        }

        public static Package Model()
        {
            // Single throws unless exactly one parentless package is named Model.
            return new PackageRepository().FindAllPackagesWithoutParents().Single(p => p.Name == "Model");
        }

        /// <summary>
        /// A package under the root model, committed in its own transaction.
        /// </summary>
        public static Package NewPackage()
        {
            // Format N gives 32 hex digits without hyphens, so names stay distinct across runs.
            var package = new Package { Name = "P" + Guid.NewGuid().ToString("N") };
            With.Transaction(() =>
            {
                package.Parent = Model();
                new PackageRepository().Save(package);
            });
            return package;
        }

        public static long Scalar(string sql, params object[] values)
        {
            var query = UnitOfWork.CurrentSession.CreateSQLQuery(sql);
            // Parameters bind by position: value i fills placeholder i.
            for (var i = 0; i < values.Length; i++)
            {
                query.SetParameter(i, values[i]);
            }
            // Convert.ToInt64 turns any numeric type the driver returns into a long; a null result
            // becomes 0.
            return Convert.ToInt64(query.UniqueResult());
        }
    }
}
