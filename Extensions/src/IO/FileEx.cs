/*
 * Static file-system helpers: a recursive directory copy that skips files not newer than existing
 * copies, a recursive file search, and small file-name checks. The search collects paths in a
 * shared static list. GetFileList clears that list, fills it through RecursiveGetFileList and
 * returns a copy, so the list keeps the last search's results.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

namespace Extensions.IO
{
  public class FileEx
  {
    private static List<string> fileList = new List<string>();

    public static void CopyDirectory(
      string srcDir,
      string destDir)
    {
      if (!Directory.Exists(destDir))
      {
        Directory.CreateDirectory(destDir);
        // Attributes are copied only when the destination is newly created.
        File.SetAttributes(destDir, File.GetAttributes(srcDir));
      }
      // A trailing separator lets names be appended directly to build child paths.
      if (destDir[destDir.Length - 1] != Path.DirectorySeparatorChar)
        destDir = destDir + Path.DirectorySeparatorChar;
      foreach (string directory in Directory.GetDirectories(srcDir))
        FileEx.CopyDirectory(directory, destDir + Path.GetFileName(directory));
      foreach (string file in Directory.GetFiles(srcDir))
      {
        string destFile = destDir + Path.GetFileName(file);
        if (File.Exists(destFile))
        {
          // An existing destination file is overwritten only when the source was written more
          // recently.
          if (File.GetLastWriteTime(file) <= File.GetLastWriteTime(destFile))
            continue;
        }
        File.Copy(file, destFile, true);
      }
    }

    public static List<string> FileList
    {
      get
      {
        return FileEx.fileList;
      }
      set
      {
        FileEx.fileList = value;
      }
    }

    private static void RecursiveGetFileList(
      string path,
      string filepattern)
    {
      FileEx.FileList.AddRange(Directory.GetFiles(path, filepattern));
      foreach (string directory in Directory.GetDirectories(path))
        FileEx.RecursiveGetFileList(directory, filepattern);
    }

    public static string[] GetFileList(string path, string filepattern)
    {
      FileEx.FileList.Clear();
      FileEx.RecursiveGetFileList(path, filepattern);
      string[] strArray = new string[FileEx.FileList.Count];
      FileEx.FileList.CopyTo(strArray);
      return strArray;
    }

    public static string[] GetFileList(string path)
    {
      FileEx.FileList.Clear();
      FileEx.RecursiveGetFileList(path, "*.*");
      string[] strArray = new string[FileEx.FileList.Count];
      FileEx.FileList.CopyTo(strArray);
      return strArray;
    }
    
    public static string GetLastFileName(string path)
    {
      // Trailing separators are removed first, so the last directory name is returned instead of
      // an empty string.
      if (path[path.Length - 1] == Path.DirectorySeparatorChar)
        path = path.TrimEnd(Path.DirectorySeparatorChar);
      return Path.GetFileName(path);
    }

    /// <summary>
    /// Returns 0 for null or empty, -1 when any character is invalid in a file name, and 1
    /// otherwise.
    /// </summary>
    public static int IsValidFileName(string s)
    {
      if (s == null)
        return 0;
      if (s == string.Empty)
        return 0;
      foreach (char ch in Path.GetInvalidFileNameChars())
      {
        if (s.IndexOf(ch) >= 0)
          return -1;
      }
      return 1;
    }
  }
}
