/*
 * Wraps another screen repository and keeps the screens it has returned or saved in a list, so
 * repeated lookups by Guid skip the inner repository. Reads of the list take the reader lock and
 * changes take the writer lock. Saves and deletes go to the inner repository first and touch the
 * list only afterwards, so a call that throws leaves the cache unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    public class ScreenRepository : IModelRepository<Screen>
    {
        private readonly List<Screen> _cachedScreens = new List<Screen>();
        private readonly IModelRepository<Screen> _innerModelRepository;
        private readonly ReaderWriterLock _rwLock = new ReaderWriterLock();

        public ScreenRepository(IModelRepository<Screen> innerModelRepository)
        {
            if (innerModelRepository == null)
            {
                throw new ArgumentNullException("innerModelRepository");
            }
            _innerModelRepository = innerModelRepository;
        }

        public void Delete(Screen item)
        {
            _innerModelRepository.Delete(item);
            RemoveCachedScreen(item);
        }

        public Screen Get(Guid id)
        {
            Screen screen = null;
            try
            {
                _rwLock.AcquireReaderLock(-1);
                screen = _cachedScreens.Find(s => s.Id == id);
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }

            // The inner lookup runs outside the lock; if two threads miss at once both fetch, and
            // AddScreenToCache keeps only the first entry for that Id. A null result is not
            // cached, so the next call asks again.
            if (screen == null)
            {
                screen = _innerModelRepository.Get(id);
                if (screen != null)
                {
                    AddScreenToCache(screen);
                }
            }

            return screen;
        }

        public Screen Get(int id)
        {
            // Lookups by int go straight to the inner repository and neither read nor fill the
            // cache.
            return _innerModelRepository.Get(id);
        }

        public void Save(Screen item)
        {
            _innerModelRepository.Save(item);
            RefreshCachedScreen(item);
        }

        private void AddScreenToCache(Screen screen)
        {
            try
            {
                _rwLock.AcquireWriterLock(-1);
                // The Exists check keeps at most one cached screen per Id.
                if (!_cachedScreens.Exists(s => s.Id == screen.Id))
                {
                    _cachedScreens.Add(screen);
                }
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private void RefreshCachedScreen(Screen screen)
        {
            try
            {
                _rwLock.AcquireWriterLock(-1);
                // Replaces any cached screen with the same Id by the saved instance, so later
                // Get(Guid) calls return it.
                _cachedScreens.RemoveAll(s => s.Id == screen.Id);
                _cachedScreens.Add(screen);
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private void RemoveCachedScreen(Screen screen)
        {
            try
            {
                _rwLock.AcquireWriterLock(-1);
                // Removes every cached entry with a matching Id.
                _cachedScreens.RemoveAll(s => s.Id == screen.Id);
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }
    }
}
