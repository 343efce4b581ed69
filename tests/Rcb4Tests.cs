/*
 * Checks the Rcb4 packet builders byte for byte against hex strings. Each expected string ends
 * with the low byte of the sum of the bytes before it. Further tests cover the Config bit fields,
 * the resource messages on bad arguments, and how the two key code enums line up.
 */
using System;
using Extensions.Collections;
using Rcb4;
using Xunit;
using Board = Rcb4.Rcb4;

namespace Tests{
  public class Rcb4Tests
  {
    private static string Hex(byte[] packet)
    {
      return ByteList.ByteArrayToString(packet);
    }

    [Fact]
    public void AdReadBuildsRamReads()
    {
      // Checksum: 0x0A + 0x20 + 0x28 + 0x02 = 0x54. AdReadAll reads 0x16 bytes starting at 0x22
      // with a single packet.
      Assert.Equal("0A 00 20 00 00 00 28 00 02 54", Hex(Board.AdRead(3)));
      Assert.Equal("0A 00 20 00 00 00 22 00 16 62", Hex(Board.AdReadAll()));
      Assert.Throws<ArgumentOutOfRangeException>(() => Board.AdRead(5, 3));
    }

    [Fact]
    public void AdReferenceReadReadsTheReferenceBlock()
    {
      // The two arguments give address 0x0E and a count of four bytes.
      Assert.Equal("0A 00 20 00 00 00 0E 00 04 3C", Hex(Board.AdReferenceRead(1, 2)));
    }

    [Fact]
    public void PioReadsAndWrites()
    {
      Assert.Equal("0A 00 20 00 00 00 3A 00 02 66", Hex(Board.PioRead()));
      // PioWrite writes two bytes at 0x3A, the address PioRead reads from. Checksum: 0x09 + 0x02 +
      // 0x3A + 0x0F + 0x03 = 0x57.
      Assert.Equal("09 00 02 3A 00 00 0F 03 57", Hex(Board.PioWrite(0x0F, 0x03)));
      Assert.Equal("09 00 02 38 00 00 FF 03 45", Hex(Board.PioDirWrite(0xFF, 0x03)));
    }

    [Fact]
    public void PositionAndTrimReadTheDeviceOfIdAndPort()
    {
      // The device byte matches id × 2 + port in both cases: 3 × 2 + 1 = 7 and 3 × 2 + 0 = 6. Port
      // 2 is rejected.
      Assert.Equal("0A 00 21 00 00 00 04 07 02 38", Hex(Board.PositionRead(3, 1)));
      Assert.Equal("0A 00 21 00 00 00 02 06 02 35", Hex(Board.TrimRead(3, 0)));
      Assert.Throws<ArgumentOutOfRangeException>(() => Board.PositionRead(3, 2));
    }

    [Fact]
    public void MixingReadsSourceAndRatio()
    {
      Assert.Equal("0A 00 21 00 00 00 11 05 02 43", Hex(Board.MixingSourceRead(5, 1)));
      Assert.Equal("0A 00 21 00 00 00 10 05 01 41", Hex(Board.MixingRatioRead(5, 0)));
      // Here the three-argument form yields device byte 05 and offset 0x0E.
      Assert.Equal("0A 00 21 00 00 00 0E 05 02 40", Hex(Board.MixingSourceRead(2, 1, 0)));
      Assert.Throws<ArgumentOutOfRangeException>(() => Board.MixingSourceRead(3, 2, 0));
      Assert.Throws<ArgumentOutOfRangeException>(() => Board.MixingRatioRead(3, 0, 2));
    }

    [Fact]
    public void ConfigReadReadsTwoBytesAtZero()
    {
      // Reads two bytes at address 0. Checksum: 0x0A + 0x20 + 0x02 = 0x2C.
      Assert.Equal("0A 00 20 00 00 00 00 00 02 2C", Hex(Board.ConfigRead()));
    }

    [Fact]
    public void SuspendAndResumeWriteTheConfig()
    {
      Config config = new Config(new byte[] { 0x3F, 0x80 });
      // Both write the config back to address 0 with the second byte unchanged. 0x3F & ~0x0F =
      // 0x30 and 0x3F & ~0x0C = 0x33.
      Assert.Equal("09 00 02 00 00 00 30 80 BB", Hex(Board.Suspend(config)));
      Assert.Equal("09 00 02 00 00 00 33 80 BE", Hex(Board.Resume(config)));
    }

    [Fact]
    public void ProgramCounterIsWrittenLowByteFirst()
    {
      // 0x012345 goes out as 45 23 01. Checksum: 0x0A + 0x02 + 0x02 + 0x45 + 0x23 + 0x01 = 0x77.
      Assert.Equal("0A 00 02 02 00 00 45 23 01 77", Hex(Board.SetProgramCounter(0x012345)));
      // The length byte 0x11 counts all seventeen bytes, the checksum included.
      Assert.Equal("11 00 02 02 00 00 4B 04 00 00 00 00 00 00 00 00 64", Hex(Board.ResetProgramCounter(Board.MainLoopCmd)));
    }

    [Fact]
    public void PlayCallsAMotionOrAnAddress()
    {
      // Both packets use the seven-byte call layout with a three-byte address, low byte first:
      // 0x002B80 and 0x03CB80. Checksum of the first: 0x07 + 0x0C + 0x80 + 0x2B = 0xBE.
      Assert.Equal("07 0C 80 2B 00 00 BE", Hex(Board.Play((byte)5)));
      Assert.Equal("07 0C 80 CB 03 00 61", Hex(Board.Play(Board.DefaultStartupAddress)));
    }

    [Fact]
    public void ConfigReadsAndWritesItsFields()
    {
      Config config = new Config(new byte[] { 0x35, 0xA0 });
      Assert.Equal(Config.OptEnable.ON, config.EnableSio);
      Assert.Equal(Config.OptEnable.OFF, config.EnableRunEeprom);
      Assert.Equal(Config.OptEnable.ON, config.EnableServoResponse);
      Assert.Equal(Config.OptEnable.OFF, config.EnableReferenceTable);
      Assert.Equal(Config.OptFrameTime.Frame25ms, config.FrameTime);
      Assert.Equal(25, config.Frame);
      Assert.Equal(Config.Baudrates.Br115200, config.Baudrate);
      Assert.Equal(Config.Baudrates.Br625000, config.IcsBaudrate);
      Assert.Equal(Config.OptEnable.ON, config.GreenLED);

      config.Baudrate = Config.Baudrates.Br1250000;
      config.FrameTime = Config.OptFrameTime.Frame15ms;
      config.IcsBaudrate = Config.Baudrates.Br1250000;
      config.GreenLED = Config.OptEnable.OFF;
      config.ProgramError = true;
      // The expected bytes reflect all five edits together, including the ProgramError flag.
      Assert.Equal(new byte[] { 0x95, 0x44 }, config.ToArray());
      // Config accepts exactly two bytes, so three bytes throw.
      Assert.Throws<ArgumentException>(() => new Config(new byte[3]));
    }

    [Fact]
    public void CommandReportsBadArgumentsWithTheMessages()
    {
      Assert.Contains("サーボ台数オーバ", Assert.Throws<ArgumentOutOfRangeException>(() => Board.PositionRead(35)).Message);
      // 262144 is 0x40000, the first value past 18 bits.
      Assert.Contains("ROMアドレスオーバ", Assert.Throws<ArgumentOutOfRangeException>(() => Board.Play(262144)).Message);
      Assert.Contains("RAMアドレスオーバ", Assert.Throws<ArgumentOutOfRangeException>(() => Command.MoveRamToCom(1200, 2)).Message);
      // 249 data bytes would need a length of 256, one more than the length byte can hold. 248
      // gives exactly 0xFF.
      Assert.Contains("無効なフォーマット", Assert.Throws<ArgumentException>(() => Command.MoveComToRam(0, new byte[249])).Message);
      Assert.Equal(0xFF, Command.MoveComToRam(0, new byte[248])[0]);
    }

    [Fact]
    public void KeyCodesAreThePrefixPlusTheButtonBits()
    {
      // Every ExtKeyCodes name must also exist in KeyCodes, with its value offset by 0xF000.
      foreach (Krc.ExtKeyCodes key in Enum.GetValues<Krc.ExtKeyCodes>())
        Assert.Equal(0xF000 + (int)key, (int)Enum.Parse<Krc.KeyCodes>(key.ToString()));
    }
  }
}
