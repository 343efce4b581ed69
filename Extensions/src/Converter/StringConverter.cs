/*
 * Parses strings to int, returning 0 or a caller-given default instead of throwing when the text
 * is not a valid 32-bit integer.
 */
using System;

namespace Extensions.Converter
{
  public class StringConverter
  {
    public static int StrToInt(string value)
    {
      try
      {
        return Convert.ToInt32(value);
      }
      catch
      {
        return 0;
      }
    }

    public static int StrToIntDef(string value, int a)
    {
      try
      {
        return Convert.ToInt32(value);
      }
      catch
      {
        return a;
      }
    }

  }
}
