/*
 * Defines a non-generic listener that the publisher registers, and a generic version that handles
 * one subject type.
 */
namespace ScreenArchitect.EventPublisher
{
    public interface IListener
    {
    }

    public interface IListener<T> : IListener
    {
        void Handle(T subject);
    }
}
