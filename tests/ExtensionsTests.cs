/*
 * Exercises the Extensions helpers one at a time: sorting, ByteList hex text and checksums,
 * NameObjectCollection ordering, StringList splitting, byte and string conversion, and directory
 * copying. The tests share no state. Only the FileEx test touches the disk, inside a randomly
 * named temp folder that its finally block removes.
 */
using System;
using System.Collections;
using System.IO;
using Extensions.Collections;
using Extensions.Converter;
using Extensions.IO;
using Xunit;

namespace Tests{
  public class ExtensionsTests
  {
    [Fact]
    public void SortsAscendingAndDescending()
    {
      int[] values = { 3, -1, 2, -1, 0, 7, 7 };
      QuickSort<int> qs = new QuickSort<int>(values);
      qs.Sort();
      Assert.Equal(new[] { -1, -1, 0, 2, 3, 7, 7 }, qs.Output);
      // QuickSort writes its result to Output and leaves the array it was given in its original
      // order.
      Assert.Equal(new[] { 3, -1, 2, -1, 0, 7, 7 }, values);

      byte[] b = { 5, 1, 4, 1 };
      Assert.Equal(new byte[] { 1, 1, 4, 5 }, ByteList.SortArray(ByteList.SortType.Ascending, b));
      Assert.Equal(new byte[] { 5, 4, 1, 1 }, ByteList.SortArray(ByteList.SortType.Descending, b));

      ByteList list = new ByteList("03 09 01");
      list.Sort(ByteList.SortType.Descending);
      Assert.Equal("09 03 01", list.CommaText);

      byte[] c = { 30, 10, 20 };
      // SortIndex returns the positions of the elements in ascending order: 10 is at index 1, 20
      // at index 2 and 30 at index 0. The next assertion shows the input is not reordered.
      Assert.Equal(new byte[] { 1, 2, 0 }, ByteList.SortIndex(ByteList.SortType.Ascending, c));
      Assert.Equal(new byte[] { 10, 20, 30 }, c);
    }

    [Fact]
    public void ByteListReadsAndWritesHexText()
    {
      ByteList list = new ByteList("0A FF 10");
      Assert.Equal("0A FF 10", list.CommaText);
      // 0x0A + 0xFF + 0x10 = 0x119, whose low byte is 0x19.
      Assert.Equal(0x19, list.CheckSum);
      Assert.Equal(new byte[] { 0xFF, 0x10 }, list[1, 2]);
      Assert.Null(list[2, 2]);
      list.Append("20 30");
      Assert.Equal("0A FF 10 20 30", list.CommaText);
      // HexDump(2) puts two bytes on each line, and the last line holds the odd byte left over.
      Assert.Equal(new[] { "0A FF", "10 20", "30" }, list.HexDump(2));
      // A token that cannot be parsed becomes 00 instead of throwing.
      Assert.Equal("0A 00", new ByteList("0A zz").CommaText);
    }

    [Fact]
    public void NameObjectCollectionKeepsAndChangesOrder()
    {
      NameObjectCollection c = new NameObjectCollection();
      c.Add("a", 1);
      c.Add("b", 2);
      c.Add("c", 3);
      // Insert shifts the entries from index 1 onward one place to the right.
      c.Insert(1, new DictionaryEntry("x", 9));
      Assert.Equal(new[] { "a", "x", "b", "c" }, c.AllKeys);
      c.Swap(0, 3);
      Assert.Equal(new[] { "c", "x", "b", "a" }, c.AllKeys);
      c.RemoveAt(1);
      Assert.Equal(new[] { "c", "b", "a" }, c.AllKeys);
      // SwapKey renames a key but keeps its value and position, so 3 is still at the front under
      // "z".
      Assert.True(c.SwapKey("c", "z"));
      Assert.Equal(new[] { "z", "b", "a" }, c.AllKeys);
      Assert.Equal(3, c["z"]);
      c.ToLast("z");
      Assert.Equal(new[] { "a", "b", "z" }, c.AllKeys);
      // With three entries, index 3 equals Count and is refused, so Insert cannot append.
      Assert.Throws<ArgumentOutOfRangeException>(() => c.Insert(3, new DictionaryEntry("y", 0)));
    }

    [Fact]
    public void StringListSplitsJoinsAndMatches()
    {
      StringList list = new StringList();
      list.Delimiter = ";";
      // The text splits into "a", "", "b" and "a". The quotes are dropped on reading and are not
      // written back.
      list.CommaText = "a;;\"b\";a";
      Assert.Equal(4, list.Count);
      Assert.Equal("a;;b;a", list.CommaText);
      // Keeps the first of each repeated entry in its original order, including the single empty
      // one.
      list.RemoveDuplication();
      Assert.Equal(new[] { "a", "", "b" }, list.ToStringArray());
      list.AllowEmptyEntry = false;
      // With empty entries disallowed, the empty entry between the two delimiters is dropped,
      // which leaves two.
      list.CommaText = "a;;b";
      Assert.Equal(2, list.Count);
      // Returns the index of the first string that contains the text. An empty pattern matches
      // nothing and gives -1.
      Assert.Equal(1, StringList.PartialMatch(new[] { "xab", "yc" }, "c"));
      Assert.Equal(-1, StringList.PartialMatch(new[] { "xab", "yc" }, ""));
    }

    [Fact]
    public void ByteConverterConvertsLowByteFirst()
    {
      byte[] bytes = ByteConverter.Int32ToByteArray(0x12345678);
      Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12 }, bytes);
      Assert.Equal(0x12345678, ByteConverter.ByteArrayToInt32(bytes));
      // 0xFF, 0xFF reads as unsigned 65535, not as -1.
      Assert.Equal(65535, ByteConverter.ByteArrayToInt16(0xFF, 0xFF));
      // -1 becomes 255, its two's-complement byte.
      Assert.Equal(255, ByteConverter.SByteToByte(-1));
      Assert.Equal(1, ByteConverter.ByteToSByte(255));
    }

    [Fact]
    public void StringConverterFallsBackOnBadText()
    {
      Assert.Equal(42, StringConverter.StrToInt("42"));
      Assert.Equal(0, StringConverter.StrToInt("x"));
      // A value too large for an int falls back to the supplied default, not to 0.
      Assert.Equal(7, StringConverter.StrToIntDef("99999999999", 7));
    }

    [Fact]
    public void FileExCopiesListsAndChecksNames()
    {
      // A random folder name keeps separate runs apart.
      string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      string src = Path.Combine(root, "src");
      string dest = Path.Combine(root, "dest");
      try {
        Directory.CreateDirectory(Path.Combine(src, "sub"));
        File.WriteAllText(Path.Combine(src, "a.txt"), "a1");
        File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b1");
        FileEx.CopyDirectory(src, dest);
        Assert.Equal("b1", File.ReadAllText(Path.Combine(dest, "sub", "b.txt")));

        // In the second copy, dest's a.txt is an hour newer than its source, and src's b.txt is
        // two hours newer than its copy. The outcome shows that the newer destination file is kept
        // and the older one is replaced.
        DateTime now = DateTime.Now;
        File.WriteAllText(Path.Combine(dest, "a.txt"), "a-kept");
        File.SetLastWriteTime(Path.Combine(dest, "a.txt"), now.AddHours(1));
        File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b2");
        File.SetLastWriteTime(Path.Combine(src, "sub", "b.txt"), now.AddHours(2));
        FileEx.CopyDirectory(src, dest);
        Assert.Equal("a-kept", File.ReadAllText(Path.Combine(dest, "a.txt")));
        Assert.Equal("b2", File.ReadAllText(Path.Combine(dest, "sub", "b.txt")));

        // The count of 2 includes sub/b.txt, so the search reaches into subfolders.
        Assert.Equal(2, FileEx.GetFileList(dest, "*.txt").Length);

        Directory.Delete(Path.Combine(dest, "sub"), true);
        // A plain file named sub stands where the copy needs a folder, which makes CopyDirectory
        // throw IOException.
        File.WriteAllText(Path.Combine(dest, "sub"), "a file where the folder goes");
        Assert.Throws<IOException>(() => FileEx.CopyDirectory(src, dest));
      } finally {
        Directory.Delete(root, true);
      }
      // A trailing separator is ignored, so the last non-empty segment is returned.
      Assert.Equal("y", FileEx.GetLastFileName("/x/y/"));
      // Returns 0 for an empty name, -1 for a name with an invalid character and 1 for a valid
      // name.
      Assert.Equal(0, FileEx.IsValidFileName(""));
      Assert.Equal(-1, FileEx.IsValidFileName("a/b"));
      Assert.Equal(1, FileEx.IsValidFileName("ok.txt"));
    }
  }
}
