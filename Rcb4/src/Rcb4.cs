/*
 * Builds request packets for an RCB-4 servo controller by mapping named controller memory areas to
 * RAM, ROM and per-device addresses and passing them to Command's move and call builders. Every
 * method is static and returns the bytes Command builds; none of them opens a port or writes to
 * one. Read helpers check their indices, turn a port, range or device into a start address and
 * byte count, and ask Command to copy controller memory out. Write helpers copy the caller's bytes
 * into RAM. Suspend and Resume change the Config they are given before serializing it, so the
 * caller's object changes too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using Extensions;

namespace Rcb4{
  /// <summary>
  /// Has no instance state. Every member is either a constant or a static method.
  /// </summary>
  public class Rcb4
  {
    /* バージョン情報 */
    public const int Version  = 220; // バージョン２．２

    /* Content of the table for RCB-4BIIMB and RCB4HV */
    public const int MaxServoNumber           = 35; // KRS, KRS-4T*, RS-K serial controllable servo IDs can be assigned (0 to 34)
    public const int DoNothing                = int.MaxValue; // Value used to control but do not change

    public const int MaxRamAddress            = 1167; // there is 1167 bytes in RAM
    public const int MaxRomAddress            = 262143; // there is 262144 bytes in ROM

    // 8.5.２．Setting the center position and output direction of each servo
    public const int MaxDeviceNumner          = 35; // Device No. is specified by 35

    /* Config */
    public const int ConfigDataCount          = 2;
    public const int ConfigRamAddress         = 0;
    public const int ConfigDataRomAddress     = 1500;
    /// <summary>
    /// The config command address is ConfigRamAddress itself, so both name RAM address 0.
    /// </summary>
    public const int ConfigCmdAddress         = ConfigRamAddress;
    public const int ConfigCmdExecute         = 819;

    public const int MainLoopCmd              = 1099;

    /* Program Counter */
    public const int TimerWaitCmd             = 909; // CMD_29 : Time Loop #0 and wait
    public const int TimerLoopAddress         = 918; // set the Jump Address  for CMD_29 with DATA_0 & DATA_1 & DATA_2

    public const int ProgramCounterDataCount  = 3;
    /// <summary>
    /// The program counter takes ProgramCounterDataCount = 3 bytes at addresses 2 to 4, so the
    /// stack pointer at 5 directly follows it.
    /// </summary>
    public const int ProgramCounterRamAddress = 2; // PC
    public const int StackPointerRamAddress   = 5; // SP

    /* Stack and stack pointer */
    public const int StackPointerDataCount    = 1;

    /* Rom Update */
    public const int RomUpdateDataCount       = 5;
    /// <summary>
    /// The ROM update area covers 5 bytes, 7 to 11, which ends just before the AD reference block
    /// at 12.
    /// </summary>
    public const int RomUpdateRamAddress      = 7;

    /* Adr */
    public const int AdrSingleDataCount       = 2;
    public const int AdrDataCount             = 22;
    /// <summary>
    /// There are 11 reference channels of 2 bytes each, so the 22 bytes run from 12 to 33, and the
    /// AD value block starts right after at 34.
    /// </summary>
    public const int AdrRamAddress            = 12;
    public const int AdrCmdRomAddress         = 27;
    public const int AdrDataRomAddress        = 2294;

    /// <summary>
    /// Each entry is AdrSingleDataCount bytes after the previous one, so Adr10 sits at 12 + 0x14 =
    /// 32.
    /// </summary>
    public const int Adr0RamAddress           = AdrRamAddress + 0x00;
    public const int Adr1RamAddress           = AdrRamAddress + 0x02;
    public const int Adr2RamAddress           = AdrRamAddress + 0x04;
    public const int Adr3RamAddress           = AdrRamAddress + 0x06;
    public const int Adr4RamAddress           = AdrRamAddress + 0x08;
    public const int Adr5RamAddress           = AdrRamAddress + 0x0A;
    public const int Adr6RamAddress           = AdrRamAddress + 0x0C;
    public const int Adr7RamAddress           = AdrRamAddress + 0x0E;
    public const int Adr8RamAddress           = AdrRamAddress + 0x10;
    public const int Adr9RamAddress           = AdrRamAddress + 0x12;
    public const int Adr10RamAddress          = AdrRamAddress + 0x14;

    /* Adc */
    public const int AdcSingleDataCount       = 2;
    public const int AdcDataCount             = 22;
    public const int AdcRamAddress            = 34;
    public const int AdcRomAddress            = 0xFFFF;

    /// <summary>
    /// The same 2-byte step gives Adc0 at 34 through Adc10 at 54. The block ends at 55, which puts
    /// the PIO direction bytes at 56.
    /// </summary>
    public const int Adc0RamAddress           = AdcRamAddress + 0x00;
    public const int Adc1RamAddress           = AdcRamAddress + 0x02;
    public const int Adc2RamAddress           = AdcRamAddress + 0x04;
    public const int Adc3RamAddress           = AdcRamAddress + 0x06;
    public const int Adc4RamAddress           = AdcRamAddress + 0x08;
    public const int Adc5RamAddress           = AdcRamAddress + 0x0A;
    public const int Adc6RamAddress           = AdcRamAddress + 0x0C;
    public const int Adc7RamAddress           = AdcRamAddress + 0x0E;
    public const int Adc8RamAddress           = AdcRamAddress + 0x10;
    public const int Adc9RamAddress           = AdcRamAddress + 0x12;
    public const int Adc10RamAddress          = AdcRamAddress + 0x14;

    /* Pio */
    public const int PioDataCount             = 2;
    public const int PioPortDataCount         = 2;

    /// <summary>
    /// The two direction bytes at 56 and 57 come right before the two PIO value bytes at 58 and 59.
    /// </summary>
    public const int PioPortAddress           = 56;
    public const int PioAddress               = 58;
    public const int PioConfigCmdAddress      = 9;
    public const int PioCmdAddress            = 18;

    /* Timer */
    public const int TimerSingleDataCount     = 2;
    public const int TimerDataCount           = 8;
    /// <summary>
    /// There are four 2-byte timers at 60 to 67, and the servo reference table starts at 68.
    /// </summary>
    public const int TimerRamAddress          = 60;
    public const int TimerOverFlow            = 0x8000;
    public const int Timer0RamAddress         = TimerRamAddress + 0x00;
    public const int Timer1RamAddress         = TimerRamAddress + 0x02;
    public const int Timer2RamAddress         = TimerRamAddress + 0x04;
    public const int Timer3RamAddress         = TimerRamAddress + 0x06;

    /* Motor */
    public const int ServoSingleDataCount     = 20;
    public const int ServoSingleAddressOffset = 2;
    /// <summary>
    /// 700 = MaxServoNumber 35 × ServoSingleDataCount 20, so each servo has one 20-byte record.
    /// </summary>
    public const int ServoDataCount           = 700;
    /// <summary>
    /// The table holds 35 entries, each ServoSingleAddressOffset = 2 bytes, so 70 bytes from 68 to
    /// 137. The KRI3 reference entry follows at 138.
    /// </summary>
    public const int ServoRamRefAddress       = 68;
    /// <summary>
    /// 144 + 700 = 844, so the servo records end exactly where KRI3RamAddress begins.
    /// UserDataRamAddress also starts at 144.
    /// </summary>
    public const int ServoRamAddress          = 144;
    public const int ServoCmdRamAddress       = 423;

    public const int ServoCmdRomAddress       = 38;
    public const int ServoDataRamAddress      = 1502;
    public const int ServoDataRomAddress      = 1574;

    public const int ServoCmdSetPosAddress    = 1050;
    public const int ServoDataSetPosCount     = 10;

    public const int ServoCmdFree             = 753; // set the Jump Address  for CMD_7 with DATA_0 & DATA_1 & DATA_2
    public const int ServoCmdHold             = 856; // set the Jump Address  for CMD_7 with DATA_0 & DATA_1 & DATA_2
    public const int ServoCmdHome             = 935; // set the Jump Address  for CMD_7 with DATA_0 & DATA_1 & DATA_2

    /// <summary>
    /// These are byte offsets inside one 20-byte servo record, and the device read helpers pass
    /// them to Command.MoveDeviceToCom. The mixing 2 ratio at 19 is the last byte of the record.
    /// </summary>
    public const int CategoryAddressOffset    = 0;
    public const int IDAddressOffset          = 1;
    public const int TrimAddressOffset        = 2;
    public const int MotorPositionAddressOffset = 4;
    public const int PositionAddressOffset    = 6;
    public const int frameAddressOffset       = 8;
    public const int Mixing1AddressOffset     = 14;
    public const int Mixing1RatioAddressOffset= 16;
    public const int Mixing2AddressOffset     = 17;
    public const int Mixing2RatioAddressOffset= 19;

    public const int FreePosition             = 0x8000;
    public const int HoldPosition             = 0x7FFF;
    public const int Neutral                  = 7500;

    /* KRI3 */
    public const int KRI3SingleAddressOffset  = 2;
    public const int KRI3DataCount            = 11;
    public const int KRI3RamRefAddress        = 138;
    /// <summary>
    /// The KRI3 block is KRI3DataCount = 11 bytes, 844 to 854, so the vector jump RAM area at 855
    /// follows it. The ID, button and Pa addresses 845 to 853 lie inside this block.
    /// </summary>
    public const int KRI3RamAddress           = 844;
    public const int KRI3DataRamAddress       = 2316;
    public const int KRI3DataRomAddress       = 2318;
    public const int KRI3CmdRamAddress        = 445;
    public const int KRI3CmdRomAddress        = 434;
    public const int KRI3IdAddress            = 845;
    public const int KRI3ButtonDataAddress    = 848;
    public const int KRI3Pa1Address           = 850;
    public const int KRI3Pa2Address           = 851;
    public const int KRI3Pa3Address           = 852;
    public const int KRI3Pa4Address           = 853;

    /* VJ */
    public const int VectorJumpAddress        = 140;
    public const int VectorJumpRamAddress     = 855;
    /// <summary>
    /// These values are derived from the KRI3 constants: 445 + 286 = 731, 2318 + 11 = 2329, 2329 +
    /// 2 = 2331 and 434 + 22 = 456.
    /// </summary>
    public const int VectorJumpCmdRamAddress  = KRI3CmdRamAddress + 286;
    public const int VectorJumpDataRamAddress = KRI3DataRomAddress + 11;
    public const int VectorJumpDataRomAddress = VectorJumpDataRamAddress + 2;
    public const int VectorJumpCmdRomAddress  = KRI3CmdRomAddress + 22;
    public const int VectorJumpSigleDataCount = 8;
    public const int VectorJumpMaxBranchCount = 25;
    public const int VectorJumpCmdCount       = 11;

    /* Register */
    public const int MaxRomAtOnce             = 128;

    public const int RomAddress               = 0x00;
    public const int RomDataCount             = 262143;
    public const int RamAddress               = 0x00;
    public const int RamDataCount             = 1023;

    /* Motion */
    public const int MotionRomAddress         = 2944;
    public const int MotionSingleDataCount    = 2048;
    public const int MaxMotionCount           = 120;
    /// <summary>
    /// 120 × 2048 = 245760 bytes of motion slots. Starting at 2944 they end at 248704, which is the
    /// value of DefaultStartupAddress.
    /// </summary>
    public const int MotionDataCount          = MaxMotionCount * MotionSingleDataCount;

    public const int StartupCmdRomAddress     = 1092;
    public const int DefaultStartupAddress    = 248704;

    public const int UserDataRamAddress       = 144;
    public const int UserDataCount            = 1023;

    /// <summary>
    /// There are ten 1-byte counters at 1111 to 1120, and the user parameters begin at 1122.
    /// </summary>
    public const int CounterRamAddress        = 1111;
    public const int CounterSingleDataCount   = 1;
    public const int CounterDataCount         = 10;

    public const int UserParameterRamAddress  = 1122;
    public const int UserParameterSingleDataCount  = 2;
    public const int UserParameterDataCount   = 40;
    /// <summary>
    /// UserParameterNN = 1122 + (NN − 1) × 2, so 01 is at 1122 and 20 is at 1160. The 40 bytes end
    /// at 1161, right before SystemTmp1 at 1162.
    /// </summary>
    public const int UserParameter01          = UserParameterRamAddress + 0 * UserParameterSingleDataCount;
    public const int UserParameter02          = UserParameterRamAddress + 1 * UserParameterSingleDataCount;
    public const int UserParameter03          = UserParameterRamAddress + 2 * UserParameterSingleDataCount;
    public const int UserParameter04          = UserParameterRamAddress + 3 * UserParameterSingleDataCount;
    public const int UserParameter05          = UserParameterRamAddress + 4 * UserParameterSingleDataCount;
    public const int UserParameter06          = UserParameterRamAddress + 5 * UserParameterSingleDataCount;
    public const int UserParameter07          = UserParameterRamAddress + 6 * UserParameterSingleDataCount;
    public const int UserParameter08          = UserParameterRamAddress + 7 * UserParameterSingleDataCount;
    public const int UserParameter09          = UserParameterRamAddress + 8 * UserParameterSingleDataCount;
    public const int UserParameter10          = UserParameterRamAddress + 9 * UserParameterSingleDataCount;
    public const int UserParameter11          = UserParameterRamAddress + 10 * UserParameterSingleDataCount;
    public const int UserParameter12          = UserParameterRamAddress + 11 * UserParameterSingleDataCount;
    public const int UserParameter13          = UserParameterRamAddress + 12 * UserParameterSingleDataCount;
    public const int UserParameter14          = UserParameterRamAddress + 13 * UserParameterSingleDataCount;
    public const int UserParameter15          = UserParameterRamAddress + 14 * UserParameterSingleDataCount;
    public const int UserParameter16          = UserParameterRamAddress + 15 * UserParameterSingleDataCount;
    public const int UserParameter17          = UserParameterRamAddress + 16 * UserParameterSingleDataCount;
    public const int UserParameter18          = UserParameterRamAddress + 17 * UserParameterSingleDataCount;
    public const int UserParameter19          = UserParameterRamAddress + 18 * UserParameterSingleDataCount;
    public const int UserParameter20          = UserParameterRamAddress + 19 * UserParameterSingleDataCount;

    public const int SystemTmp1               = 1162;
    public const int SystemTmp2               = 1164;

    /// <summary>
    /// Reads the inclusive channel range start..end, 2 bytes per channel. For example, start 2 and
    /// end 4 gives address 34 + 2 × 2 = 38 and a count of 3 × 2 = 6. The widest range, 0..10, needs
    /// 22 bytes, which fits the byte count. A reversed range or any index outside 0 to 10 throws
    /// ArgumentOutOfRangeException without a message.
    /// </summary>
    public static byte[] AdRead(int start, int end)
    {
      if (start > end) {
        throw new ArgumentOutOfRangeException();
      }
      if (start < 0 || end < 0 || start > 10 || end > 10) {
        throw new ArgumentOutOfRangeException();
      }
      byte data_count = (byte)((end - start + 1) * AdcSingleDataCount);
      return Command.MoveRamToCom(AdcRamAddress + start * AdcSingleDataCount, data_count);
    }

    /// <summary>
    /// Reads 2 bytes at 34 + 2 × port, so port 10 reads from 54.
    /// </summary>
    public static byte[] AdRead(int port)
    {
      if (port < 0 || port > 10) {
        throw new ArgumentOutOfRangeException();
      }
      return Command.MoveRamToCom(AdcRamAddress + port * AdcSingleDataCount, AdcSingleDataCount);
    }

    public static byte[] AdReadAll()
    {
      // Reads 22 bytes from 34, the whole AdcDataCount block.
      return AdRead(0, 10);
    }

    /// <summary>
    /// Uses the same range rules and arithmetic as AdRead, but starts from the reference block at
    /// 12. For example, 3..3 reads 2 bytes at 18.
    /// </summary>
    public static byte[] AdReferenceRead(int start, int end)
    {
      if (start > end) {
        throw new ArgumentOutOfRangeException();
      }
      if (start < 0 || end < 0 || start > 10 || end > 10) {
        throw new ArgumentOutOfRangeException();
      }
      byte data_count = (byte)((end - start + 1) * AdrSingleDataCount);
      return Command.MoveRamToCom(AdrRamAddress + start * AdrSingleDataCount, data_count);

    }
    /// <summary>
    /// Reads 2 bytes at 12 + 2 × port.
    /// </summary>
    public static byte[] AdReferenceRead(int port)
    {
      if (port < 0 || port > 10) {
        throw new ArgumentOutOfRangeException();
      }
      return Command.MoveRamToCom(AdrRamAddress + port * AdrSingleDataCount, AdrSingleDataCount);
    }

    public static byte[] AdReferenceReadAll()
    {
      return AdReferenceRead(0, 10);
    }

    public static byte[] PioRead()
    {
      // Reads both PIO value bytes, 58 and 59, in one transfer.
      return Command.MoveRamToCom(PioAddress, PioDataCount);
    }

    /// <summary>
    /// The low byte goes to 58 and the high byte to 59, in the order the array is built.
    /// </summary>
    public static byte[] PioWrite(byte pio_l, byte pio_h)
    {
      return Command.MoveComToRam(PioAddress, new byte[] { pio_l, pio_h });
    }

    public static byte[] PioDirWrite(byte piodir_l, byte piodir_h)
    {
      // Writes the two direction bytes at 56 and 57, just below the value bytes.
      return Command.MoveComToRam(PioPortAddress, new byte[] { piodir_l, piodir_h });
    }
    public static byte[] PositionRead(int ics_no) // positionを読み込む ics_noはデバイス(サーボ）番号
    {
      // ics_no is cast to byte and not range-checked. The call asks for 2 bytes at record offset 4
      // of that device.
      return Command.MoveDeviceToCom(MotorPositionAddressOffset, (byte)ics_no, 2);
    }
    public static byte[] PositionRead(int id, int port)
    {
      if ((port != 0) && (port != 1)) {
        throw new ArgumentOutOfRangeException();
      }
      // Two ports share one id: id 3 with port 1 gives device 7. Only port is checked; id is used
      // as given.
      int ics_id = id * 2 + port;
      return PositionRead(ics_id);
    }
    public static byte[] TrimRead(int ics_no) // trimを読み込む ics_noはデバイス（サーボ）番号
    {
      // Reads 2 bytes at record offset 2 of the device.
      return Command.MoveDeviceToCom(TrimAddressOffset, (byte)ics_no, 2);
    }
    public static byte[] TrimRead(int id, int port)
    {
      if ((port != 0) && (port != 1)) {
        throw new ArgumentOutOfRangeException();
      }
      int ics_id = id * 2 + port;
      return TrimRead(ics_id);
    }
    public static byte[] MixingSourceRead(int ics_no, int mix_src) // mixingソースを読み込む ics_noはデバイス（サーボ）番号
    {
      // Only 0 selects mixing 1 at offset 14; any other value, such as 2 or −1, selects mixing 2
      // at offset 17. The checked overload below limits mix_src to 0 or 1.
      if (mix_src == 0) {
        return Command.MoveDeviceToCom(Mixing1AddressOffset, (byte)ics_no, 2);
      } else {
        return Command.MoveDeviceToCom(Mixing2AddressOffset, (byte)ics_no, 2);
      }
    }
    public static byte[] MixingSourceRead(int id, int port, int mix_src)
    {
      // Rejects a port other than 0 or 1 and a mix_src other than 0 or 1 before building the
      // device number.
      if (((port != 0) && (port != 1)) || ((mix_src != 0) && (mix_src != 1))) {
        throw new ArgumentOutOfRangeException();
      }
      int ics_id = id * 2 + port;
      return MixingSourceRead(ics_id, mix_src);
    }
    public static byte[] MixingRatioRead(int ics_no, int mix_src) // mixing比率を読み込む ics_noはデバイス（サーボ）番号
    {
      // The ratio is a single byte, unlike the 2-byte mixing source, so the count here is 1.
      if (mix_src == 0) {
        return Command.MoveDeviceToCom(Mixing1RatioAddressOffset, (byte)ics_no, 1);
      } else {
        return Command.MoveDeviceToCom(Mixing2RatioAddressOffset, (byte)ics_no, 1);
      }
    }
    public static byte[] MixingRatioRead(int id, int port, int mix_src)
    {
      // Uses the same port and mix_src checks and the same id × 2 + port mapping as
      // MixingSourceRead.
      if (((port != 0) && (port != 1)) || ((mix_src != 0) && (mix_src != 1))) {
        throw new ArgumentOutOfRangeException();
      }
      int ics_id = id * 2 + port;
      return MixingRatioRead(ics_id, mix_src);
    }
    /*
     * Config
     */
    public static byte[] ConfigRead()
    {
      // Reads the 2 config bytes at RAM 0, which Suspend and Resume overwrite.
      return Command.MoveRamToCom(ConfigRamAddress, ConfigDataCount);
    }
    /*
     * 動作中断。
     * ・RUN-EEPROM機能
     * RUN-EEPROM機能を有効にすると、RCB-4/RCB-4HVのメインCPUリセット直後にROM起動（ROMの先頭
     * から動作）します。
     * ・シリアル通信機能
     * エラー処理等の特殊な場合、受信バッファのエラー情報をリセットする処理は、
     * シリアル通信を無効（OFF=0）、有効（ON=1）することで行うことが可能です。
     * シリアル通信を有効（ON）にすると、エラー情報をリセットすることができます。
     * なお、エラーが発生した場合、新規の受信データは受け取ることはできません。
     *
     */
    public static byte[] Suspend(Config config)
    {
      // The flags are set on the caller's object before ToArray, so the packet and that object
      // both carry them. Config fields not set here keep whatever values the caller had.
      config.EnableRunEeprom = Config.OptEnable.OFF; // Suspend ROM run
      config.EnableServoResponse = Config.OptEnable.OFF; // Suspend Servo Response
      config.EnableReferenceTable = Config.OptEnable.OFF; // Suspend Reference Table
      config.EnableSio = Config.OptEnable.OFF; // Suspend Only Set serial i/f
      return Command.MoveComToRam(ConfigRamAddress, config.ToArray());
    }
    /*
     * プログラムカウンタ
     */
    public static byte[] SetProgramCounter(int address)
    {
      // Address 0 is written as ProgramCounterDataCount zero bytes without calling the converter.
      if (address == 0) {
        return Command.MoveComToRam(Rcb4.ProgramCounterRamAddress, new byte[Rcb4.ProgramCounterDataCount]);
      } else {
        byte[] data = Extensions.Converter.ByteConverter.Int32ToByteArray(address);
        // Only the first three converted bytes are sent, filling the 3-byte program counter at 2
        // to 4.
        return Command.MoveComToRam(Rcb4.ProgramCounterRamAddress, new byte[] { data[0], data[1], data[2] });
      }
    }
    public static byte[] ResetProgramCounter(int address)
    {
      if (address == 0) {
        // Writes 10 bytes from address 2, so addresses 2 to 11 are cleared. This covers the
        // program counter, the stack pointer at 5 and the ROM update area at 7 to 11.
        return Command.MoveComToRam(Rcb4.ProgramCounterRamAddress, new byte[10]);
      } else {
        byte[] data = Extensions.Converter.ByteConverter.Int32ToByteArray(address);
        // The three address bytes are followed by seven zeros, which clear the same range as the
        // address 0 case.
        return Command.MoveComToRam(Rcb4.ProgramCounterRamAddress, new byte[] { data[0], data[1], data[2], 0, 0, 0, 0, 0, 0, 0});
      }
    }
    public static byte[] Play(int address)
    {
      // Passes a raw address straight to Command.Call. An int argument, including a literal such
      // as Play(5), binds to this overload rather than the byte one.
      return Command.Call(address);
    }
    public static byte[] Play(byte mot_num)
    {
      // Motion numbers start at 1: motion 1 maps to 2944 and motion 2 to 2944 + 2048 = 4992. This
      // overload is chosen only when the argument is typed as byte.
      int address = (mot_num - 1) * Rcb4.MotionSingleDataCount + Rcb4.MotionRomAddress;
      return Command.Call(address);
    }
    /*
     * 動作再開　RUN-EEPROM機能を有効にすると、RCB-4/RCB-4HVのメインCPUリセット直後にROM起動
     * （ROMの先頭から動作）
     */
    public static byte[] Resume(Config config)
    {
      // Run-EEPROM and serial are switched on, while servo response and the reference table stay
      // off, as in Suspend. The caller's Config is changed in place.
      config.EnableRunEeprom = Config.OptEnable.ON; // Resume ROM run
      config.EnableServoResponse = Config.OptEnable.OFF; // Resume Servo Response
      config.EnableReferenceTable = Config.OptEnable.OFF; // Resume Reference Table
      config.EnableSio = Config.OptEnable.ON; // Resume Serial i/f

      return Command.MoveComToRam(ConfigRamAddress, config.ToArray());
    }
  }
}
