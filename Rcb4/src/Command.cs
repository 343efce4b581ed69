/*
 * Builds the byte packets for the board's serial commands. Each public builder checks its
 * arguments against the Rcb4 limits and throws with a resource message when they fail. It then
 * lays out the length byte, the fixed header and the operands, and hands them to Packet, which
 * appends the checksum. RAM range checks share CheckRam. GetBit, SetBit and ClearBit are separate
 * single-byte helpers and take no part in building packets.
 */
using System;
using Extensions.Collections;
using Rcb4.Resources;

namespace Rcb4
{
    /// <summary>
    /// コマンドクラス
    /// Each builder returns the whole packet: the length first, the checksum (the low byte of the
    /// sum of every byte before it) last, and addresses low byte first.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// 応答
        /// </summary>
        public enum Acknowledges
        {
            Ack         = 0x06,
            Nack        = 0x15
        }

        public static int GetBit(byte value, int bit)
        {
            // Returns 0 or 1. For example, GetBit(0x35, 2) is (0x35 >> 2) & 1 = 0x0D & 1 = 1.
            return (value >> bit) & 1;
        }

        public static byte SetBit(byte value, int bit)
        {
            return (byte)(value | (1 << bit));
        }

        public static byte ClearBit(byte value, int bit)
        {
            return (byte)(value & ~(1 << bit));
        }

        /// <summary>
        /// RAMの内容をCOMへ転送する
        /// </summary>
        public static byte[] MoveRamToCom(int address, byte count)
        {
            CheckRam(address, count);
            // The leading 0x0A counts nine body bytes plus the checksum. Only the low 16 bits of
            // address are sent. For example, address 0x28 with count 2 sums to 0x0A + 0x20 + 0x28
            // + 0x02 = 0x54, which becomes the checksum.
            return Packet(0x0A, 0x00, 0x20, 0x00, 0x00, 0x00, (byte)address, (byte)(address >> 8), count);
        }

        /// <summary>
        /// COMのデータをRAMへ書き込む
        /// </summary>
        public static byte[] MoveComToRam(int address, byte[] data)
        {
            // The packet is six header bytes, the data and one checksum, so its total must fit the
            // length byte. 248 bytes gives 0xFF; 249 throws. This check runs before CheckRam, so
            // an oversize array is reported as a length error even when the address is also bad.
            if (data.Length + 7 > 255)
            {
                throw new ArgumentException(Messages.ExceptionInvalidDataLength, nameof(data));
            }
            CheckRam(address, data.Length);
            ByteList packet = new ByteList(new byte[] { (byte)(data.Length + 7), 0x00, 0x02, (byte)address, (byte)(address >> 8), 0x00 });
            packet.Append(data);
            return Packet(packet.ToArray());
        }

        /// <summary>
        /// デバイス（サーボ）のデータをCOMへ転送する
        /// </summary>
        public static byte[] MoveDeviceToCom(int offset, byte icsNo, byte count)
        {
            if (icsNo >= Rcb4.MaxDeviceNumner)
            {
                throw new ArgumentOutOfRangeException(nameof(icsNo), Messages.ExceptionDeviceOutOfReference);
            }
            // The range check covers only icsNo. Offset is cut to its low byte, and count is sent
            // unchecked.
            return Packet(0x0A, 0x00, 0x21, 0x00, 0x00, 0x00, (byte)offset, icsNo, count);
        }

        /// <summary>
        /// ROMのアドレスをコールする
        /// </summary>
        public static byte[] Call(int address)
        {
            if (address < 0 || address > Rcb4.MaxRomAddress)
            {
                throw new ArgumentOutOfRangeException(nameof(address), Messages.ExceptionRomOutOfReference);
            }
            // Six body bytes plus the checksum give the 0x07 length. The address is sent as three
            // bytes, low byte first.
            return Packet(0x07, 0x0C, (byte)address, (byte)(address >> 8), (byte)(address >> 16), 0x00);
        }

        private static void CheckRam(int address, int count)
        {
            // The last byte touched, address + count - 1, must not pass MaxRamAddress. For
            // example, address 0x28 with count 2 tests 0x29.
            if (address < 0 || address + count - 1 > Rcb4.MaxRamAddress)
            {
                throw new ArgumentOutOfRangeException(nameof(address), Messages.ExceptionRamOutOfReference);
            }
        }

        /// <summary>
        /// The body must already begin with its length byte, because Packet does not compute it.
        /// </summary>
        private static byte[] Packet(params byte[] body)
        {
            ByteList packet = new ByteList(body);
            // CheckSum covers every byte added so far, so it must be added last.
            packet.Add(packet.CheckSum);
            return packet.ToArray();
        }
    }
}
