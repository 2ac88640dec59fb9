/*
 * Keeps the store connector pointed at the project open in the host: each ProjectOpened connects
 * it with the host repository's connection string, and each ProjectClosed disconnects it. As a
 * Castle IStartable, Start subscribes to both events and Stop removes them, so nothing is
 * connected before Start runs.
 */
using System;

using Castle.Core;

using AlviTec.EnterpriseArchitect.API.Orm;
using AlviTec.EnterpriseArchitect.API.Utility;

using JALMENIA.EnterpriseArchitect.Core;

namespace ScreenArchitect.Store.NHibernate {
    public class CurrentProjectConnectionManager : IStartable {
        private readonly StoreConnector _connector;
        private readonly IEnterpriseArchitectLink _link;

        public CurrentProjectConnectionManager(StoreConnector connector, IEnterpriseArchitectLink link) {
            if (connector == null) {
                throw new ArgumentNullException("connector");
            }

            if (link == null) {
                throw new ArgumentNullException("link");
            }

            _connector = connector;
            _link = link;
        }

        public void Start() {
            _link.ProjectOpened += link_ProjectOpened;
            _link.ProjectClosed += link_ProjectClosed;
        }

        public void Stop() {
            _link.ProjectOpened -= link_ProjectOpened;
            _link.ProjectClosed -= link_ProjectClosed;
        }

        private void link_ProjectClosed(object sender, EventArgs e) {
            _connector.Disconnect();
        }

        private void link_ProjectOpened(object sender, EventArgs e) {
            // The raw connection string is used to get the database type first, then cleaned
            // before it is passed to ConnectTo.
            var connection = _link.Repository.ConnectionString;
            var dbType = OleDbHelper.GetDbTypeFromEaConnectionString(connection);
            var cleanOleDbConnectionString = OleDbHelper.CleanConnectionString(connection);
            _connector.ConnectTo(cleanOleDbConnectionString, dbType);
        }
    }
}
