using System;
using Extensions.Collections;
using Rcb4;
using Board = Rcb4.Rcb4;

namespace Example{
  /// <summary>
  /// Builds a few controller packets and prints each as hex text. No serial port is opened.
  /// </summary>
  public class Program
  {
    public static void Main()
    {
      Print("AdReadAll", Board.AdReadAll());
      Print("PositionRead(3, 1)", Board.PositionRead(3, 1));
      Print("Suspend(3F 80)", Board.Suspend(new Config(new byte[] { 0x3F, 0x80 })));
      Print("Play(motion 5)", Board.Play((byte)5));
      try {
        Board.PositionRead(35);
      } catch (ArgumentOutOfRangeException e) {
        Console.WriteLine("PositionRead(35): " + e.Message);
      }
    }

    private static void Print(string name, byte[] packet)
    {
      Console.WriteLine(name + ": " + new ByteList(packet).CommaText);
    }
  }
}
