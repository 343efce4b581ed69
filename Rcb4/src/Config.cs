/*
 * Holds a two-byte configuration as a List<byte> and exposes its bit fields as typed properties.
 * Byte 0 packs four on/off options in bits 0 to 3, a frame time in bits 4 and 5, and a baud rate
 * in bits 6 and 7. Byte 1 packs read-only flags in bits 0 and 1, a writable error flag in bit 2, a
 * second baud rate in bits 5 and 6, and an LED option in bit 7. Each setter reads the current
 * byte, changes only its own bits through the Command bit helpers and writes the byte back, so
 * properties can be set in any order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Rcb4
{
    /// <summary>
    /// コンフィグクラス
    /// </summary>
    [Serializable]
    public class Config : List<byte>
    {
        /// <summary>
        /// Kept in a field rather than in the byte list, so it is not one of the two configuration
        /// bytes; it defaults to Ack.
        /// </summary>
        private Command.Acknowledges acknowledge = Command.Acknowledges.Ack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Config()
        {
            // Seeds two zero bytes so that indexes 0 and 1 exist for every property; all zeros
            // decode as 115200 for both rates, a 10 ms frame and every option OFF.
            AddRange(new byte[] { 0x00, 0x00 });
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="config">設定値バイト列(2byte)</param>
        public Config(byte[] config)
        {
            // Only a two-byte array is accepted; any other length throws ArgumentException before
            // any byte is added.
            if (config.Length != 2)
            {
                throw new ArgumentException();
            }
            AddRange(config);
        }

        /// <summary>
        /// ボーレート列挙型
        /// </summary>
        public enum Baudrates
        {
            /// <summary>
            /// Members carry the numeric rate itself, not a bit pattern, so Baudrate and
            /// IcsBaudrate each translate it to their own bit positions.
            /// </summary>
            Br115200    = 115200,
            Br625000    = 625000,
            Br1250000   = 1250000,
        }

        /// <summary>
        /// オプション列挙型
        /// </summary>
        public enum OptEnable
        {
            OFF         = 0,
            ON          = 1
        }

        /// <summary>
        /// フレームタイム列挙型
        /// </summary>
        public enum OptFrameTime : byte
        {
            /// <summary>
            /// Values equal byte 0 masked with 0x30 (bits 4 and 5), which lets the FrameTime getter
            /// cast the masked byte directly.
            /// </summary>
            Frame10ms   = 0x00,
            Frame15ms   = 0x10,
            Frame20ms   = 0x20,
            Frame25ms   = 0x30
        }

        /// <summary>
        /// 応答フラグ
        /// </summary>
        public Command.Acknowledges Acknowledge
        {
            get
            {
                return acknowledge;
            }
            set
            {
                acknowledge = value;
            }
        }

        /// <summary>
        /// EnableSio
        /// </summary>
        public OptEnable EnableSio
        {
            get
            {
                // Same pattern as the next three options: one bit of byte 0 (bit 0 here) reads as
                // ON when it is 1, and the setter touches only that bit.
                return (Command.GetBit(this[0], 0) == 1) ? OptEnable.ON : OptEnable.OFF;
            }
            set
            {
                this[0] = (value == OptEnable.OFF) ? Command.ClearBit(this[0], 0) : Command.SetBit(this[0], 0);
            }
        }

        /// <summary>
        /// EnableRunEeprom
        /// </summary>
        public OptEnable EnableRunEeprom
        {
            get
            {
                return (Command.GetBit(this[0], 1) == 1) ? OptEnable.ON : OptEnable.OFF;
            }
            set
            {
                this[0] = (value == OptEnable.OFF) ? Command.ClearBit(this[0], 1) : Command.SetBit(this[0], 1);
            }
        }

        /// <summary>
        /// EnableServoResponse
        /// </summary>
        public OptEnable EnableServoResponse
        {
            get
            {
                return (Command.GetBit(this[0], 2) == 1) ? OptEnable.ON : OptEnable.OFF;
            }
            set
            {
                this[0] = (value == OptEnable.OFF) ? Command.ClearBit(this[0], 2) : Command.SetBit(this[0], 2);
            }
        }

        /// <summary>
        /// EnableReferenceTable
        /// </summary>
        public OptEnable EnableReferenceTable
        {
            get
            {
                return (Command.GetBit(this[0], 3) == 1) ? OptEnable.ON : OptEnable.OFF;
            }
            set
            {
                this[0] = (value == OptEnable.OFF) ? Command.ClearBit(this[0], 3) : Command.SetBit(this[0], 3);
            }
        }

        /// <summary>
        /// フレームタイム
        /// </summary>
        public OptFrameTime FrameTime
        {
            get
            {
                // Example: byte 0 = 0x25 gives 0x25 & 0x30 = 0x20, which is Frame20ms; the other
                // bits of the byte are ignored.
                return (OptFrameTime)(this[0] & 0x30);
            }
            set
            {
                // Sets bit 4 and bit 5 separately so that the surrounding bits of byte 0 are kept
                // unchanged.
                switch (value)
                {
                    case OptFrameTime.Frame10ms:
                        this[0] = Command.ClearBit(this[0], 4);
                        this[0] = Command.ClearBit(this[0], 5);
                        break;
                    case OptFrameTime.Frame15ms:
                        this[0] = Command.SetBit(this[0], 4);
                        this[0] = Command.ClearBit(this[0], 5);
                        break;
                    case OptFrameTime.Frame20ms:
                        this[0] = Command.ClearBit(this[0], 4);
                        this[0] = Command.SetBit(this[0], 5);
                        break;
                    case OptFrameTime.Frame25ms:
                        this[0] = Command.SetBit(this[0], 4);
                        this[0] = Command.SetBit(this[0], 5);
                        break;
                    // A value outside the four members clears both bits, the same as Frame10ms.
                    default:
                        this[0] = Command.ClearBit(this[0], 4);
                        this[0] = Command.ClearBit(this[0], 5);
                        break;
                }
            }
        }

        /// <summary>
        /// フレーム [ms]
        /// </summary>
        public int Frame
        {
            get
            {
                // Converts FrameTime to milliseconds; byte 0 = 0x35 masks to 0x30, which is
                // Frame25ms, so the result is 25.
                int ms = 10;
                switch (FrameTime)
                {
                    case OptFrameTime.Frame10ms:
                        ms = 10;
                        break;
                    case OptFrameTime.Frame15ms:
                        ms = 15;
                        break;
                    case OptFrameTime.Frame20ms:
                        ms = 20;
                        break;
                    case OptFrameTime.Frame25ms:
                        ms = 25;
                        break;
                    default:
                        ms = 10;
                        break;
                }
                return ms;
            }
        }

        /// <summary>
        /// ボーレート
        /// </summary>
        public Baudrates Baudrate
        {
            get
            {
                // Bits 6 and 7 of byte 0: 0x00 means 115200, 0x40 means 625000 and 0x80 means
                // 1250000; 0xC0 falls to the default and also reads as 1250000.
                int bit = this[0] & 0xC0;
                Baudrates rv = Baudrates.Br1250000;

                switch (bit)
                {
                    case 0x00:
                        rv = Baudrates.Br115200;
                        break;
                    case 0x40:
                        rv = Baudrates.Br625000;
                        break;
                    case 0x80:
                        rv = Baudrates.Br1250000;
                        break;
                    default:
                        rv = Baudrates.Br1250000;
                        break;
                }
                return rv;
            }
            set
            {
                // A value cast from an unnamed number clears both bits, which then reads back as
                // Br115200.
                switch (value)
                {
                    case Baudrates.Br115200:
                        this[0] = Command.ClearBit(this[0], 6);
                        this[0] = Command.ClearBit(this[0], 7);
                        break;
                    case Baudrates.Br625000:
                        this[0] = Command.SetBit(this[0], 6);
                        this[0] = Command.ClearBit(this[0], 7);
                        break;
                    case Baudrates.Br1250000:
                        this[0] = Command.ClearBit(this[0], 6);
                        this[0] = Command.SetBit(this[0], 7);
                        break;
                    default:
                        this[0] = Command.ClearBit(this[0], 6);
                        this[0] = Command.ClearBit(this[0], 7);
                        break;
                }
            }
        }

        /// <summary>
        /// ZeroFlag (RAMのみ)
        /// </summary>
        [XmlIgnore]
        public bool ZeroFlag
        {
            get
            {   
                // Bit 0 of byte 1, read-only here and marked XmlIgnore, so it is skipped by
                // XmlSerializer.
                if(Command.GetBit(this[1], 0) != 1)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// CarrayFlag (RAMのみ)
        /// </summary>
        [XmlIgnore]
        public bool CarrayFlag
        {
            get
            {
                // Bit 1 of byte 1, read-only and XmlIgnore like ZeroFlag.
                if (Command.GetBit(this[1], 1) != 1)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// ProgramError (RAMのみ)
        /// </summary>
        public bool ProgramError
        {
            get
            {
                // Bit 2 of byte 1; unlike the two flags above it has a setter and is not marked
                // XmlIgnore.
                if (Command.GetBit(this[1], 2) == 1)
                {
                    return true;
                }
                return false;
            }
            set
            {
                this[1] = (value == false ) ? Command.ClearBit(this[1], 2) : Command.SetBit(this[1], 2);
            }
        }

        /// <summary>
        /// ICSボーレート
        /// </summary>
        public Baudrates IcsBaudrate
        {
            get
            {
                // Uses bits 5 and 6 of byte 1, so the patterns are 0x00, 0x20 and 0x40; 0x60 with
                // both bits set reads as 1250000 through the default.
                int bit = this[1] & 0x60;
                Baudrates rv = Baudrates.Br115200;

                switch (bit)
                {
                    case 0x00:
                        rv = Baudrates.Br115200;
                        break;
                    case 0x20:
                        rv = Baudrates.Br625000;
                        break;
                    case 0x40:
                        rv = Baudrates.Br1250000;
                        break;
                    default:
                        rv = Baudrates.Br1250000;
                        break;
                }
                return rv;
            }
            set
            {
                // Bits 3 and 4 of byte 1 are not read or written by any property here, so every
                // setter leaves them as they were.
                switch (value)
                {
                    case Baudrates.Br115200:
                        this[1] = Command.ClearBit(this[1], 5);
                        this[1] = Command.ClearBit(this[1], 6);
                        break;
                    case Baudrates.Br625000:
                        this[1] = Command.SetBit(this[1], 5);
                        this[1] = Command.ClearBit(this[1], 6);
                        break;
                    case Baudrates.Br1250000:
                        this[1] = Command.ClearBit(this[1], 5);
                        this[1] = Command.SetBit(this[1], 6);
                        break;
                    default:
                        this[1] = Command.ClearBit(this[1], 5);
                        this[1] = Command.ClearBit(this[1], 6);
                        break;
                }
            }
        }

        /// <summary>
        /// GreenLED
        /// </summary>
        public OptEnable GreenLED
        {
            get
            {
                // Bit 7 of byte 1; the setter changes that bit only.
                return (Command.GetBit(this[1], 7) == 1) ? OptEnable.ON : OptEnable.OFF;
            }
            set
            {
                this[1] = (value == OptEnable.OFF) ? Command.ClearBit(this[1], 7) : Command.SetBit(this[1], 7);
            }
        }
    }
}
