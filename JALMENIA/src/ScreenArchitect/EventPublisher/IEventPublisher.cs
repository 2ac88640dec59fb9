/*
 * Publishes subjects of any type to the listeners that have been added.
 */
namespace ScreenArchitect.EventPublisher
{
    public interface IEventPublisher
    {
        void PublishEvent<T>(T subject);
        void AddListener(IListener listener);
        void RemoveListener(IListener listener);
    }
}
