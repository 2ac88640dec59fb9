/*
 * Unit of work variant that counts usages; IUnitOfWorkFactory.DisposeUnitOfWork takes this type.
 */
namespace AlviTec.EnterpriseArchitect.API.Session
{
    public interface IUnitOfWorkImplementor : IUnitOfWork
    {
        void IncrementUsages();
    }
}
