/*
 * Sorts a copy of an array in ascending order with a recursive quicksort that partitions each
 * range around its first element. The constructor copies the values, so the caller's array is
 * untouched. Output returns the internal array itself, and holds sorted data only after Sort has
 * run.
 */
using System;

namespace Extensions.Collections
{
  public partial class QuickSort<T> where T: IComparable
  {
    private T[] input;

    public QuickSort(T[] values)
    {
      input = new T[values.Length];
      for (int index = 0; index < values.Length; ++index)
        input[index] = values[index];
    }

    public T[] Output
    {
      get
      {
        return input;
      }
    }

    public void Sort()
    {
      Sorting(0, input.Length - 1);
    }

    private void Sorting(int beg, int end)
    {
      // An empty array arrives as beg 0 and end -1; the partition then returns beg, and the end
      // check stops recursion.
      if (end == beg)
        return;
      int pivotPoint = getPivotPoint(beg, end);
      if (pivotPoint > beg)
        Sorting(beg, pivotPoint - 1);
      if (pivotPoint >= end)
        return;
      Sorting(pivotPoint + 1, end);
    }

    /// <summary>
    /// Partitions the inclusive range beg to end around input[beg]: smaller values go before it,
    /// the rest after it. Returns the pivot's final position.
    /// </summary>
    private int getPivotPoint(int beg, int end)
    {
      T temp;
      // pivotPoint marks the last slot holding a value smaller than the pivot; { 3, 1, 2 } ends as
      // { 2, 1, 3 } with 2 returned.
      int pivotPoint = beg;
      for (int index = beg + 1; index <= end; ++index)
      {
        if (input[index].CompareTo(input[beg]) < 0)
        {
          ++pivotPoint;
          temp = input[pivotPoint];
          input[pivotPoint] = input[index];
          input[index] = temp;
        }
      }
      if (pivotPoint == beg)
        return beg;
      temp = input[beg];
      input[beg] = input[pivotPoint];
      input[pivotPoint] = temp;
      return pivotPoint;
    }
  }
}
