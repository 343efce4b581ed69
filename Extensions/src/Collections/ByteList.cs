/*
 * Holds a byte list that converts to and from delimiter-separated two-digit hex text, with a space
 * as the default delimiter. Text is split by StringList and each piece is turned into a byte by
 * CommaText. Append, HexDump and ByteArrayToString all work through that text form or through the
 * two-index range indexer. Sorting either goes through a QuickSort copy or, in SortIndex,
 * exchanges elements in place while tracking their original positions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Extensions.Converter;

namespace Extensions.Collections
{
	public class ByteList : List<byte>, ICollection, IEnumerable
	{
		public enum SortType
		{
			Descending,
			Ascending
		}

		private string delimiter = " ";

		public ByteList()
		{
		}

		public ByteList(ByteList baseByteList)
		{
			AddRange(baseByteList.Bytes);
		}

		public ByteList(byte[] byteArray)
		{
			AddRange(byteArray);
		}

		/// <summary>
		/// Parses with the default space delimiter, because the field initializer runs before this
		/// body; for example "0A ff" gives 0x0A, 0xFF.
		/// </summary>
		public ByteList(string s)
		{
			CommaText = s;
		}
		
		public string Delimiter
		{
			get
			{
				return delimiter;
			}
			set
			{
				delimiter = value;
			}
		}
		
		public byte[] Bytes
		{
			get
			{
				return ToByteArray();
			}
			// An empty array leaves the list unchanged; a null value throws inside the try, and
			// the list ends up cleared.
			set
			{
				try
				{
					if (0 < value.Length)
					{
						Clear();
						AddRange(value);
					}
				}
				catch
				{
					Clear();
				}
			}
		}

		/// <summary>
		/// Returns the j bytes starting at position i, or null when fewer than j remain; with Count
		/// 5, [3, 2] yields elements 3 and 4 while [4, 2] yields null.
		/// </summary>
		public new byte[] this[int i, int j]
		{
			get
			{
				if (Count - i >= j)
				{
					byte[] array = new byte[j];
					for (int k = 0; k < j; k++)
					{
						array[k] = base[k + i];
					}

					return array;
				}

				return null;
			}
		}
		
		public string CommaText
		{
			get
			{
				// Each byte is written as two uppercase hex digits, so { 0x0A, 0xFF } becomes "0A
				// FF".
				return string.Join(delimiter, ToStringArray());
			}
			set
			{
				// Every token becomes one byte. A token that isn't valid hex, including an empty
				// one between two adjacent delimiters, is stored as 0.
				Clear();

				StringList sl = new StringList();
				sl.Delimiter = delimiter;
				sl.CommaText = value;

				byte result = 0;
				for (int i = 0; i < sl.Count; i++)
				{
					try
					{
						result = Convert.ToByte((string)sl[i], 16);
					}
					catch
					{
						result = 0;
					}

					Add(result);
				}
			}
		}

		public void Append(params string[] str)
		{
			string text = string.Empty;
			if (str == null) return;
			foreach (string item in str)
			{
				if (text == string.Empty)
				{
					text = item.Trim(new []{'\r', '\n', ' ', '\t'});
				}
				else
				{
					text = text + delimiter + item.Trim(new []{'\r', '\n', ' ', '\t'});
				}
			}

			// The existing bytes are written out as text and parsed again together with the new
			// tokens, so the whole list is rebuilt on each call.
			string newText = string.Empty;
			if (Count != 0)
			{
				if (text != string.Empty)
				{
					newText = CommaText + delimiter + text;
				}
				else
				{
					newText = CommaText;
				}
			}
			else if (text != string.Empty)
			{
				newText = text;
			}

			CommaText = newText;
		}

		public void Append(params byte[] b)
		{
			for (int i = 0; i < b.Length; i++)
			{
				Add(b[i]);
			}
		}

		public IEnumerable<string> HexDump(int column)
		{
			// A column of 0 puts all bytes on one line; with 10 bytes and column 4 the lines hold
			// 4, 4 and 2 bytes.
			if (column == 0)
			{
				column = Count;
			}

			int start = 0;
			int displayByte = 0;
			int end = Count;
			while (start < end)
			{
				displayByte = end - start;
				if (displayByte > column)
				{
					displayByte = column;
				}

				yield return ByteArrayToString(this[start, displayByte]);
				start += displayByte;
			}
		}

		public string HexDump()
		{
			return CommaText;
		}

		public IEnumerable<byte[]> HexCodes(int column)
		{
			if (column == 0)
			{
				column = Count;
			}

			int start = 0;
			int displayByte = 0;
			int end = Count;
			while (start < end)
			{
				displayByte = end - start;
				if (displayByte > column)
				{
					displayByte = column;
				}

				yield return this[start, displayByte];
				start += displayByte;
			}
		}

		public override string ToString()
		{
			return CommaText;
		}

		public string[] ToStringArray()
		{
			string[] array = new string[Count];
			for (int i = 0; i < Count; i++)
			{
				array[i] = $"{base[i]:X2}";
			}

			return array;
		}

		public byte[] ToByteArray()
		{
			return ToArray();
		}

		public static string ByteArrayToString(params byte[] data)
		{
			ByteList bl = new ByteList();
			bl.Bytes = data;
			return bl.CommaText;
		}

		public byte CheckSum
		{
			get
			{
				// Addition wraps modulo 256, so 0xFF plus 0x02 gives 0x01.
				byte b = 0;
				for (int i = 0; i < Count; i++)
				{
					b += base[i];
				}

				return b;
			}
		}
		
		public byte GetMax()
		{
			byte result = 0;
			for (int i = 0; i < Count; i++)
			{
				if (base[i] <= result)
				{
					continue;
				}

				result = base[i];
			}

			return result;
		}

		/// <summary>
		/// Exchange-sorts the caller's array in place and returns where each sorted element
		/// originally stood; { 30, 10, 20 } ascending becomes { 10, 20, 30 } with index { 1, 2, 0
		/// }. Positions are stored as bytes, so they wrap past 255.
		/// </summary>
		public static byte[] SortIndex(SortType t, byte[] b)
		{
			byte temp = 0;
			byte[] index = new byte[b.Length];
			for (int i = 0; i < b.Length; i++)
			{
				index[i] = (byte)i;
			}

			for (int i = 0; i < b.Length - 1; i++)
			{
				for (int j = i + 1; j < b.Length; j++)
				{
					if (t == SortType.Ascending)
					{
						if (b[i] > b[j])
						{
							temp = b[j];
							b[j] = b[i];
							b[i] = temp;
							temp = index[j];
							index[j] = index[i];
							index[i] = temp;
						}
						continue;
					}

					if (b[i] < b[j])
					{
						temp = b[j];
						b[j] = b[i];
						b[i] = temp;
						temp = index[j];
						index[j] = index[i];
						index[i] = temp;
					}
				}
			}

			return index;
		}
		
		public static byte[] SortArray(SortType t, byte[] b)
		{
			// QuickSort works on its own copy, so b is left unchanged; descending order is the
			// ascending result reversed.
			QuickSort<byte> qs = new QuickSort<byte>(b);
			qs.Sort();
			if (t == SortType.Ascending)
			{
				return qs.Output;
			}

			return ByteConverter.InvertArray(qs.Output);
		}

		public void Sort(SortType t)
		{
			QuickSort<byte> qs = new QuickSort<byte>(Bytes);
			qs.Sort();
			Bytes = qs.Output;
			if (t == SortType.Descending)
			{
				Invert();
			}
		}

		public void Invert()
		{
			byte b;
			// Swaps mirrored pairs up to the midpoint; with an odd count the middle byte stays
			// where it is.
			for (int i = 0; i < Count / 2; i++)
			{
				b = base[Count - 1 - i];
				base[Count - 1 - i] = base[i];
				base[i] = b;
			}
		}
		
		public bool Contains(byte data)
		{
			return base.Contains(data);
		}
	}
}
