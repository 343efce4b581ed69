/*
 * Keeps a list of strings that converts to and from one delimited text, with a comma as the
 * default delimiter. The CommaText setter splits on the delimiter, optionally drops empty pieces,
 * and strips double quotes from each piece's ends. The getter joins the items back and can wrap
 * each in quotes. The other members find duplicates and substrings with linear scans that keep
 * first-seen order.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

namespace Extensions.Collections
{
  public class StringList : ArrayList
  {
    private bool allowEmptyEntry = true;
    private string delimiter = ",";
    private bool quote;
    
    public StringList()
    {
    }

    public bool AllowEmptyEntry
    {
      get
      {
        return this.allowEmptyEntry;
      }
      set
      {
        this.allowEmptyEntry = value;
      }
    }
    
    public bool Quote
    {
      get
      {
        return this.quote;
      }
      set
      {
        this.quote = value;
      }
    }

    public string Delimiter
    {
      get
      {
        return this.delimiter;
      }
      set
      {
        this.delimiter = value;
      }
    }

    public string CommaText
    {
      get
      {
        string[] stringArray = this.ToStringArray();
        if (this.quote)
        {
          for (int index = 0; index < stringArray.Length; ++index)
            stringArray[index] = "\"" + stringArray[index] + "\"";
        }
        return string.Join(this.delimiter, stringArray);
      }
      set
      {
        this.Clear();
        // Quotes are trimmed only after splitting, so a delimiter inside a quoted item still
        // splits it. With empty entries allowed, "a,,b" gives "a", "", "b"; otherwise it gives
        // "a", "b".
        string[] separators = new string[1]{ this.delimiter };
        if (this.allowEmptyEntry)
        {
          foreach (string str in value.Split(separators, StringSplitOptions.None))
            this.Add(str.Trim('"'));
        }
        else
        {
          foreach (string str in value.Split(separators, StringSplitOptions.RemoveEmptyEntries))
            this.Add(str.Trim('"'));
        }
      }
    }
    
    public string[] ToStringArray()
    {
      // Every item must be a string, or the typed copy throws.
      return (string[]) this.ToArray(typeof (string));
    }

    public string[] ToStringReverseArray()
    {
      string[] reversed = new string[this.Count];
      for (int index = 0; index < this.Count; ++index)
        reversed[index] = (string) this[this.Count - 1 - index];
      return reversed;
    }

    public string[] UniqueItemStrings()
    {
      List<string> unique = new List<string>();
      foreach (string item in this.ToStringArray())
      {
        if (!unique.Contains(item))
          unique.Add(item);
      }
      return unique.ToArray();
    }

    public static string Dump(string[] list)
    {
      StringBuilder stringBuilder = new StringBuilder();
      foreach (string str in list)
        stringBuilder.AppendLine(str);
      return stringBuilder.ToString();
    }

    public string Dump()
    {
      StringBuilder stringBuilder = new StringBuilder();
      foreach (string item in this.ToStringArray())
        stringBuilder.AppendLine(item);
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Duplicates are found through Equals via List.Contains, and the order of first appearance is
    /// kept.
    /// </summary>
    public static object[] UniqueObjects(object[] array)
    {
      List<object> unique = new List<object>();
      foreach (object obj in array)
      {
        if (!unique.Contains(obj))
          unique.Add(obj);
      }
      return unique.ToArray();
    }

    public static string[] UniqueStrings(List<string> array)
    {
      List<string> unique = new List<string>();
      foreach (string str in array)
      {
        if (!unique.Contains(str))
          unique.Add(str);
      }
      return unique.ToArray();
    }

    public static string[] UniqueStrings(string[] array)
    {
      List<string> unique = new List<string>();
      foreach (string str in array)
      {
        if (!unique.Contains(str))
          unique.Add(str);
      }
      return unique.ToArray();
    }

    public void RemoveDuplication()
    {
      List<string> seen = new List<string>();
      for (int index = 0; index < this.Count; ++index)
      {
        // Keeps the first occurrence; after a removal the index steps back, so the item that moved
        // into this slot is checked too.
        if (seen.Contains((string) this[index]))
        {
          this.RemoveAt(index);
          --index;
        }
        else
        {
          seen.Add((string) this[index]);
        }
      }
    }

    /// <summary>
    /// An empty word counts as no match, although IndexOf would find it at 0; the search is
    /// case-sensitive.
    /// </summary>
    public static bool HasString(string target, string word)
    {
      if (word == "")
        return false;
      if (target.IndexOf(word) >= 0)
        return true;
      return false;
    }

    /// <summary>
    /// Returns the position of the first entry containing word, or -1.
    /// </summary>
    public static int PartialMatch(string[] slist, string word)
    {
      for (int index = 0; index < slist.Length; ++index)
      {
        if (StringList.HasString(slist[index], word))
          return index;
      }
      return -1;
    }

    public static int PartialMatch(StringList slist, string word)
    {
      for (int index = 0; index < slist.Count; ++index)
      {
        if (StringList.HasString(slist[index].ToString(), word))
          return index;
      }
      return -1;
    }
  }
}
