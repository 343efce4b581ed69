/*
 * Wraps NameObjectCollectionBase with access by key and by position, returning entries by position
 * as DictionaryEntry pairs. The base class offers no positional insert or reorder. Insert,
 * RemoveAt and every Swap variant therefore build a new collection in the wanted order, clear this
 * one and re-add all entries through AddRange. ToFirst and ToLast are exchanges with the first or
 * last entry built on the Swap overloads, and SwapKey renames a key through Swap.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.Reflection;

namespace Extensions.Collections
{
  public class NameObjectCollection : NameObjectCollectionBase
  {
    /// <summary>
    /// Reused by the position indexer; because DictionaryEntry is a struct, each caller receives
    /// its own copy.
    /// </summary>
    private DictionaryEntry dictionaryEntry = new DictionaryEntry();

    public NameObjectCollection()
    {
    }

    public NameObjectCollection(NameObjectCollection collection)
    {
      this.AddRange(collection);
    }

    public NameObjectCollection(
      IDictionary d,
      bool bReadOnly)
    {
      // Keys are cast to string, so a dictionary with non-string keys throws here. Read-only is
      // set only after all adds, because the base rejects adds to a read-only collection.
      foreach (DictionaryEntry entry in d)
        this.BaseAdd((string) entry.Key, entry.Value);
      this.IsReadOnly = bReadOnly;
    }

    public new DictionaryEntry this[int index]
    {
      get
      {
        this.dictionaryEntry.Key = this.BaseGetKey(index);
        this.dictionaryEntry.Value = this.BaseGet(index);
        return this.dictionaryEntry;
      }
    }

    /// <summary>
    /// Reading a missing key gives null, and setting a missing key adds it at the end.
    /// </summary>
    public object this[string key]
    {
      get
      {
        return this.BaseGet(key);
      }
      set
      {
        this.BaseSet(key, value);
      }
    }

    public string[] AllKeys
    {
      get
      {
        return this.BaseGetAllKeys();
      }
    }

    public string[] InvertedAllKeys
    {
      get
      {
        List<string> keys = new List<string>();
        keys.AddRange(this.BaseGetAllKeys());
        keys.Reverse();
        return keys.ToArray();
      }
    }

    public Array AllValues
    {
      get
      {
        return this.BaseGetAllValues();
      }
    }

    public string[] AllStringValues
    {
      get
      {
        // Every stored value must be a string, or building the typed array throws.
        return (string[]) this.BaseGetAllValues(typeof (string));
      }
    }

    public bool HasKeys
    {
      get
      {
        return this.BaseHasKeys();
      }
    }

    public void Add(string key, object value)
    {
      this.BaseAdd(key, value);
    }

    public void Add(DictionaryEntry entry)
    {
      this.BaseAdd((string) entry.Key, entry.Value);
    }

    public void Remove(string key)
    {
      this.BaseRemove(key);
    }

    public void Remove(int index)
    {
      this.BaseRemoveAt(index);
    }

    public void Clear()
    {
      this.BaseClear();
    }

    public bool Contains(string key)
    {
      // The empty key is reported as absent even if it is stored; any other key is found by a
      // linear scan of all keys.
      if (key == string.Empty)
        return false;
      foreach (string existingKey in this.AllKeys)
      {
        if (existingKey == key)
          return true;
      }
      return false;
    }

    public int IndexOf(string key)
    {
      for (int index = 0; index < this.Count; ++index)
      {
        if (this[index].Key as string == key)
          return index;
      }
      return -1;
    }

    public void AddRange(NameObjectCollection values)
    {
      for (int index = 0; index < values.Count; ++index)
        this.Add(values[index]);
    }

    public void Insert(int index, DictionaryEntry value)
    {
      // Only existing positions are accepted, so Insert cannot append at position Count; inserting
      // x at 1 into [a, b, c] gives [a, x, b, c].
      if (index >= this.Count || index < 0)
        throw new ArgumentOutOfRangeException("int index", string.Format("{0}: index number is smaller than 0 or bigger than this.Count.", MethodBase.GetCurrentMethod().Name));
      NameObjectCollection values = new NameObjectCollection();
      for (int i = 0; i < index; ++i)
        values.Add(this[i]);
      values.Add(value);
      for (int i = index; i < this.Count; ++i)
        values.Add(this[i]);
      this.Clear();
      this.AddRange(values);
    }

    public void RemoveAt(int index)
    {
      if (index >= this.Count || index < 0)
        throw new ArgumentOutOfRangeException("int index", string.Format("{0}: index number is smaller than 0 or bigger than this.Count.", MethodBase.GetCurrentMethod().Name));
      NameObjectCollection values = new NameObjectCollection();
      for (int i = 0; i < index; ++i)
        values.Add(this[i]);
      for (int i = index + 1; i < this.Count; ++i)
        values.Add(this[i]);
      this.Clear();
      this.AddRange(values);
    }

    /// <summary>
    /// Replaces the entry at index with value and keeps every other entry in place.
    /// </summary>
    public void Swap(int index, DictionaryEntry value)
    {
      if (index >= this.Count || index < 0)
        throw new ArgumentOutOfRangeException("int index", string.Format("{0}: index number is smaller than 0 or bigger than this.Count.", MethodBase.GetCurrentMethod().Name));
      NameObjectCollection values = new NameObjectCollection();
      for (int i = 0; i < index; ++i)
        values.Add(this[i]);
      values.Add(value);
      for (int i = index + 1; i < this.Count; ++i)
        values.Add(this[i]);
      this.Clear();
      this.AddRange(values);
    }

    /// <summary>
    /// Replaces every entry whose key equals key; when none matches, order and content stay the
    /// same.
    /// </summary>
    public void Swap(string key, DictionaryEntry value)
    {
      NameObjectCollection values = new NameObjectCollection();
      for (int index = 0; index < this.Count; ++index)
      {
        if (this[index].Key as string == key)
          values.Add(value);
        else
          values.Add(this[index]);
      }
      this.Clear();
      this.AddRange(values);
    }

    /// <summary>
    /// Exchanges the entries at src and dest; [a, b, c, d] with 1 and 3 gives [a, d, c, b].
    /// </summary>
    public void Swap(int src, int dest)
    {
      if (src > this.Count || dest > this.Count)
        throw new ArgumentOutOfRangeException(MethodBase.GetCurrentMethod().Name);
      DictionaryEntry srcEntry = this[src];
      DictionaryEntry destEntry = this[dest];
      NameObjectCollection values = new NameObjectCollection();
      for (int index = 0; index < this.Count; ++index)
      {
        if (index == src)
          values.Add(destEntry);
        else if (index == dest)
          values.Add(srcEntry);
        else
          values.Add(this[index]);
      }
      this.Clear();
      this.AddRange(values);
    }

    public void Swap(string src, string dest)
    {
      if (!this.Contains(src) || !this.Contains(dest))
        throw new ArgumentOutOfRangeException(MethodBase.GetCurrentMethod().Name);
      NameObjectCollection values = new NameObjectCollection();
      for (int index = 0; index < this.Count; ++index)
      {
        // Each key moves with its own value, so only the positions of the two pairs are exchanged.
        if (this[index].Key as string == src)
          values.Add(dest, this[dest]);
        else if (this[index].Key as string == dest)
          values.Add(src, this[src]);
        else
          values.Add(this[index]);
      }
      this.Clear();
      this.AddRange(values);
    }

    /// <summary>
    /// Exchanges with the last entry rather than shifting, so [a, b, c, d] with index 1 becomes [a,
    /// d, c, b]; the ToFirst overloads work the same way with the first entry.
    /// </summary>
    public void ToLast(int index)
    {
      this.Swap(index, this.Count - 1);
    }

    public void ToLast(string src)
    {
      string key = (string) this[this.Count - 1].Key;
      this.Swap(src, key);
    }

    public void ToFirst(int index)
    {
      this.Swap(index, 0);
    }

    public void ToFirst(string src)
    {
      string key = (string) this[0].Key;
      this.Swap(src, key);
    }

    /// <summary>
    /// Renames src to dest while keeping its value and position; any exception during the rebuild
    /// is reported as false.
    /// </summary>
    public bool SwapKey(string src, string dest)
    {
      try
      {
        this.Swap(src, new DictionaryEntry(dest, this[src]));
      }
      catch
      {
        return false;
      }
      return true;
    }
  }
}
