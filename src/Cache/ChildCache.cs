/*
 * Keeps one Child per customer Guid in memory for a fixed sixty-second lifetime, measured from
 * when the entry was stored. Set stamps each entry with the current UTC time and replaces any
 * earlier entry for that Guid. Get first purges every expired entry and then looks up the key,
 * returning null on a miss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SchoolRestClients.Models;

namespace SchoolRestClients.Cache
{
    public class ChildCache
    {
        /// <summary>
        /// Set removes the key before adding it, so storing the same Guid twice replaces the entry
        /// instead of throwing.
        /// </summary>
        private readonly Dictionary<Guid, CachedChild> Cache = new Dictionary<Guid, CachedChild>();
        private TimeSpan _liveTime;

        public ChildCache()
        {
            _liveTime = TimeSpan.FromSeconds(Consts.ChildCacheIntervalSeconds);
        }

        private class CachedChild
        {
            public Child Child { get; }

            public DateTime CachedTimeUtc { get; }

            public CachedChild(Child child)
            {
                this.Child = child;
                this.CachedTimeUtc = GetNowTime();
            }
        }

        public void Set(Child child, Guid customerGuid)
        {
            var cachedChild = new CachedChild(child);
            Cache.Remove(customerGuid);
            Cache.Add(customerGuid, cachedChild);
        }

        public Child Get(Guid customerGuid)
        {
            RemoveOldValues();
            Cache.TryGetValue(customerGuid, out var result);
            return result?.Child;
        }

        public void RemoveOldValues()
        {
            var now = GetNowTime();
            // Keys are copied into a list before removal because a Dictionary cannot be changed
            // while it is being enumerated.
            Cache.Where(c => now - c.Value.CachedTimeUtc > _liveTime)
                 .Select(p => p.Key)
                 .ToList()
                 .ForEach(key => Cache.Remove(key));
        }

        private static DateTime GetNowTime()
        {
            return DateTime.UtcNow;
        }
    }
}
