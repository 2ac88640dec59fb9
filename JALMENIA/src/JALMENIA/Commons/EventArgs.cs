/*
 * Carries a single value of any type in Item as the event payload.
 */
using System;

namespace JALMENIA.Commons
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; set; }
    }
}
