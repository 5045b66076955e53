/*
 * Contract for a string-keyed cache of byte arrays: single add, remove and read, plus batch read.
 */
using System;
using System.Collections.Generic;

namespace ObmeRia.Cache
{
    public interface IBinaryCache
    {
        void Add(string key, byte[] buffer);
        void Remove(string key);
        byte[] GetCachedValue(string key);
        IEnumerable<Tuple<string, byte[]>> GetCachedValues(IEnumerable<string> keys);
    }
}
