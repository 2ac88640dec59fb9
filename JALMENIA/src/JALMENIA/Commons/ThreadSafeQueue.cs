/*
 * Wraps a non-generic Queue behind a lock on the instance so threads can share it. Enqueue pulses
 * one waiting thread, Dequeue blocks until an item is available, and TryDequeue returns at once
 * with false when the queue is empty.
 */
using System.Collections;

namespace JALMENIA.Commons
{
    public class ThreadSafeQueue<T> : IQueue<T>
    {
        readonly Queue q = new Queue();

        public void Enqueue(T item)
        {
            lock (this)
            {
                q.Enqueue(item);
                System.Threading.Monitor.Pulse(this);
                return;
            }
        }

        public T Dequeue()
        {
            lock (this)
            {
                // A loop rather than an if, because a woken thread must recheck the count in case
                // another thread took the item first.
                while (q.Count == 0)
                {
                    System.Threading.Monitor.Wait(this);
                }

                return (T)q.Dequeue();
            }
        }

        public bool TryDequeue(out T item)
        {
            lock (this)
            {
                if (q.Count == 0)
                {
                    item = default(T);
                    return false;
                }
                else
                {
                    item = (T)q.Dequeue();
                    return true;
                }
            }
        }
    }
}
