using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

namespace Extensions.Collections
{
  /// <summary>
  /// ArrayList of strings that converts to and from one delimited line.
  /// </summary>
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
        // Setting the text replaces the whole list. It splits on Delimiter and strips surrounding
        // double quotes from each item.
        this.Clear();
        string[] strArray = new string[1]{ this.delimiter };
        // When empty entries are allowed, "a,,b" gives three items, the middle one empty.
        if (this.allowEmptyEntry)
        {
          foreach (string str in value.Split(strArray, StringSplitOptions.None))
            this.Add((object) str.Trim('"'));
        }
        else
        {
          foreach (string str in value.Split(strArray, StringSplitOptions.RemoveEmptyEntries))
            this.Add((object) str.Trim('"'));
        }
      }
    }
    
    public string[] ToStringArray()
    {
      return (string[]) this.ToArray(typeof (string));
    }

    public string[] ToStringReverseArray()
    {
      string[] strArray = new string[this.Count];
      for (int index = 0; index < this.Count; ++index)
        strArray[index] = (string) this[this.Count - 1 - index];
      return strArray;
    }

    /// <summary>
    /// Distinct items in the order they first appear.
    /// </summary>
    public string[] UniqueItemStrings()
    {
      List<string> stringList = new List<string>();
      foreach (string allString in this.ToStringArray())
      {
        if (!stringList.Contains(allString))
          stringList.Add(allString);
      }
      return stringList.ToArray();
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
      foreach (string allString in this.ToStringArray())
        stringBuilder.AppendLine(allString);
      return stringBuilder.ToString();
    }

    public static object[] UniqueObjects(object[] array)
    {
      List<object> objectList = new List<object>();
      foreach (object obj in array)
      {
        if (!objectList.Contains(obj))
          objectList.Add(obj);
      }
      return objectList.ToArray();
    }

    public static string[] UniqueStrings(List<string> array)
    {
      List<string> stringList = new List<string>();
      foreach (string str in array)
      {
        if (!stringList.Contains(str))
          stringList.Add(str);
      }
      return stringList.ToArray();
    }

    public static string[] UniqueStrings(string[] array)
    {
      List<string> stringList = new List<string>();
      foreach (string str in array)
      {
        if (!stringList.Contains(str))
          stringList.Add(str);
      }
      return stringList.ToArray();
    }

    /// <summary>
    /// Removes later repeats in place. The index steps back after RemoveAt, so the item that moved
    /// into the freed slot is still checked.
    /// </summary>
    public void RemoveDuplication()
    {
      List<string> stringList = new List<string>();
      for (int index = 0; index < this.Count; ++index)
      {
        if (stringList.Contains((string) this[index]))
        {
          this.RemoveAt(index);
          --index;
        }
        else
        {
          stringList.Add((string) this[index]);
        }
      }
    }

    /// <summary>
    /// An empty word never matches, although IndexOf("") would report 0.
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
    /// Index of the first item that contains word, or -1 if none does.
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
