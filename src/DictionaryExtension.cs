/*
 * Adds a dictionary lookup that returns the stored value, or the value type's default when the key
 * is absent.
 */
using System.Collections.Generic;


static public class DictionaryExtension
{
    static public Tvalue TryGet<Tkey, Tvalue>(this Dictionary<Tkey, Tvalue> dict, Tkey key)
    {
        Tvalue value;
        dict.TryGetValue(key, out value);

        return value;
    }
}
