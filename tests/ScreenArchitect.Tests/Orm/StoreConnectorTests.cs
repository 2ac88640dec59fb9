/*
 * Checks the store connector and unit-of-work sessions. It covers connecting to both stores and
 * disconnecting, rejecting an unsupported database type, and masking the password in a failed
 * connect's message. It also shows that nested units of work share one session while another
 * thread gets its own. Once the connector is disposed, starting a unit of work throws.
 */
using System;
using System.Linq;
using System.Threading;
using AlviTec.EnterpriseArchitect.API;
using AlviTec.EnterpriseArchitect.API.Orm;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using Xunit;

namespace ScreenArchitect.Tests.Orm
{
    public class StoreConnectorTests
    {
        /// <summary>
        /// Runs once for each repository name supplied by Store.Both.
        /// </summary>
        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void Connects_through_the_named_data_source_and_disconnects(string repository)
        {
            var connector = Store.Connect(repository);

            Assert.True(connector.IsConnected);
            using (UnitOfWork.Start())
            {
                Assert.Contains(new PackageRepository().FindAllPackagesWithoutParents(), p => p.Name == "Model" && p.IsModel);
            }

            connector.Dispose();
            Assert.False(connector.IsConnected);
            // With the connector disposed there is no session factory left, and UnitOfWork.Start
            // throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => UnitOfWork.Start());
        }

        [Fact]
        public void Unsupported_type_and_failed_connect_do_not_show_the_password()
        {
            var connector = new StoreConnector();

            // A DbType value the connector does not handle is rejected with NotSupportedException
            // before any connection is tried.
            Assert.Throws<NotSupportedException>(() => connector.ConnectTo("Data Source=x", (DbType)2));

            // No Oracle client is installed, so building the session factory fails.
            var error = Assert.ThrowsAny<Exception>(() => connector.ConnectTo("Provider=OraOLEDB.Oracle;Data Source=orcl;User Id=scott;Password=tiger-secret", DbType.Oracle));
            // The connection string is echoed into the error with its password replaced by
            // asterisks, and the real value must not appear.
            Assert.Contains("Password=*****", error.Message);
            Assert.DoesNotContain("tiger-secret", error.Message);
            Assert.False(connector.IsConnected);
        }

        [Fact]
        public void Nested_units_of_work_share_a_session_and_each_thread_has_its_own()
        {
            using (var connector = Store.Connect(Store.Postgres))
            {
                using (var outer = UnitOfWork.Start())
                {
                    using (var inner = UnitOfWork.Start())
                    {
                        Assert.Same(outer.Session, inner.Session);
                    }
                    Assert.True(outer.Session.IsOpen);
                    // Disposing the inner unit of work leaves the outer one current and its
                    // session open.
                    Assert.Same(outer, UnitOfWork.Current);

                    // A local unit of work, as a Project creates one, leaves the global one's session current.
                    connector.UnitOfWorkFactory.CreateLocal(null).Dispose();
                    Assert.Same(outer.Session, connector.UnitOfWorkFactory.CurrentSession);

                    NHibernate.ISession otherThreadsSession = null;
                    // A unit of work started on a separate thread must receive a session different
                    // from the outer one.
                    var thread = new Thread(() =>
                    {
                        using (UnitOfWork.Start())
                        {
                            otherThreadsSession = UnitOfWork.CurrentSession;
                        }
                    });
                    thread.Start();
                    thread.Join();
                    Assert.NotNull(otherThreadsSession);
                    Assert.NotSame(outer.Session, otherThreadsSession);
                }
                // After the outer unit of work is disposed, none remains started on this thread.
                Assert.False(UnitOfWork.IsStarted);
            }
        }
    }
}
