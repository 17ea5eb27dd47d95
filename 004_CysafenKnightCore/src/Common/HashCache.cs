/*
 * Keeps a process-wide key/value store in one synchronized Hashtable. Add overwrites an existing
 * key, Get returns null for an absent key, Remove ignores null or absent keys, and GetAll
 * enumerates a copy.
 */
using System.Collections.Generic;
using System.Collections;

namespace Cysafen.Knight.Core.Common
{
    public class HashCache
    {
        public static readonly Hashtable _Hash = Hashtable.Synchronized(new Hashtable());

        public static void Add(string key, object value)
        {
            _Hash[key] = value;
        }

        public static object Get(string key)
        {
            if (_Hash.ContainsKey(key))
            {
                return _Hash[key];
            }

            return null;
        }

        public static void Remove(string key)
        {
            if (key == null)
                return;

            if (_Hash.ContainsKey(key))
            {
                _Hash.Remove(key);
            }
        }

        public static IDictionaryEnumerator GetAll()
        {
            // Enumerating a shallow clone lets callers iterate while other threads keep adding or
            // removing entries in the shared table.
            Hashtable table = (Hashtable)HashCache._Hash.Clone();
            return table.GetEnumerator();
        }
    }
}
