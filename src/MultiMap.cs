/*
 * Groups several values under one key by keeping a list per key in a dictionary. Add appends to
 * that key's list and creates the list on first use; the other members pass straight through to
 * the dictionary.
 */
using System.Collections.Generic;

namespace Seqduino
{
    class MultiMap<Key, Value>
    {


        private Dictionary<Key, List<Value>> dic = new Dictionary<Key, List<Value>>();
        /// <summary>
        /// Returns null, not an empty list, for an unknown key. For a known key it hands back the
        /// stored list itself, so changing that list changes the map.
        /// </summary>
        public List<Value> this[Key key]
        {
            get
            {
                if (!dic.ContainsKey(key))
                {
                    return null;
                }
                return dic[key];
            }
        }

        public void Add(Key key, Value value)
        {
            if (dic.ContainsKey(key))
            {
                dic[key].Add(value);
            }
            else
            {
                var l = new List<Value>();
                l.Add(value);
                dic.Add(key, l);
            }
        }

        public MultiMap()
        {

        }

        public bool Remove(Key k)
        {
            return dic.ContainsKey(k) && dic.Remove(k);
        }

        public bool ContainsKey(Key k)
        {
            return dic.ContainsKey(k);
        }

        /// <summary>
        /// Supplies the method foreach looks for, so a MultiMap can be looped over even though it
        /// implements no collection interface. Each item pairs a key with its live list.
        /// </summary>
        public IEnumerator<KeyValuePair<Key, List<Value>>> GetEnumerator()
        {
            foreach (var v in dic)
            {
                yield return v;
            }
        }

        public Dictionary<Key, List<Value>>.KeyCollection Keys { get { return dic.Keys; } }

        public Dictionary<Key, List<Value>>.ValueCollection Values
        {
            get
            {
                return dic.Values;
            }
        }
        public void Clear() { dic.Clear(); }

        public int Count { get { return dic.Count; } }

        
    }
}
