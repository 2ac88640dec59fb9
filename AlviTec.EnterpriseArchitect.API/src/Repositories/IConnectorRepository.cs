/*
 * Persistence contract for Connector entities: save, save-or-update, update and delete, plus
 * lookup of the connectors attached to a given element.
 */
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;

namespace AlviTec.EnterpriseArchitect.API.Repositories
{
    public interface IConnectorRepository
    {
    	Connector Save(Connector entity);
    	Connector SaveOrUpdate(Connector entity);
    	void Update(Connector entity);
    	void Delete(Connector entity);
        IList<Connector> GetConnectorsForElement(Element element);
    }
}
