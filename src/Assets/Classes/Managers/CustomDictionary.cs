/*
 * Key-value store kept as two public lists matched by index. Add appends without checking for an
 * existing key. GetValue scans linearly and returns the value of the first equal key, or
 * default(W) when none matches.
 */
using System.Collections.Generic;

public class CustomDictionary<T, W>
{

    public List<T> keys;

    public List<W> values;

    public CustomDictionary()
    {
        if (keys == null)
        {
            keys = new List<T>();
        }
        if (values == null)
        {
            values = new List<W>();
        }
    }

    public void Add(T key, W value)
    {
        keys.Add(key);

        values.Add(value);
    }

    public W GetValue(T key)
    {
        for (int KeyIndex = 0; KeyIndex < keys.Count; KeyIndex++)
        {
            if (Compare(keys[KeyIndex], key))
            {
                return values[KeyIndex];
            }
        }

        return default(W);
    }

    bool Compare(T Object1, T object2)
    {
        return EqualityComparer<T>.Default.Equals(Object1, object2);
    }
}
