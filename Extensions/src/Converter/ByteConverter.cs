/*
 * Converts between integers and byte arrays by overlaying them in one 8-byte explicit-layout
 * struct: a value is written to Value and read back byte by byte, or bytes are written and Value
 * is read. Byte order therefore follows the machine's memory layout, least significant first on
 * little-endian hardware. The class also reinterprets single bytes across signedness and reverses
 * arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace Extensions.Converter
{
	public class ByteConverter
	{
		/// <summary>
		/// Byte0 to Byte7 each cover one byte of Value in memory order; the methods here use only
		/// Value and those byte fields.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		private struct Union64
		{
			[FieldOffset(0)]
			public long Value;

			[FieldOffset(0)]
			public int Word0;

			[FieldOffset(1)]
			public int Word1;

			[FieldOffset(0)]
			public short Short0;

			[FieldOffset(1)]
			public short Short1;

			[FieldOffset(2)]
			public short Short2;

			[FieldOffset(3)]
			public short Short3;

			[FieldOffset(0)]
			public byte Byte0;

			[FieldOffset(1)]
			public byte Byte1;

			[FieldOffset(2)]
			public byte Byte2;

			[FieldOffset(3)]
			public byte Byte3;

			[FieldOffset(4)]
			public byte Byte4;

			[FieldOffset(5)]
			public byte Byte5;

			[FieldOffset(6)]
			public byte Byte6;

			[FieldOffset(7)]
			public byte Byte7;
		}

		public static byte SByteToByte(sbyte sb)
		{
			if (sb >= 0)
			{
				return (byte)sb;
			}

			// Maps a negative value to its two's-complement byte: ~sb is -sb - 1, so -1 becomes
			// 255 and -128 becomes 128.
			return (byte)(255 - ~sb);
		}

		public static byte ByteToSByte(byte b)
		{
			if (b < 128)
			{
				return b;
			}
			// Values of 128 and up are returned as the magnitude of the negative number they
			// encode, so 0xFF gives 1 and 0x80 gives 128.
			return (byte)(~b + 1);
		}
		
		public static byte[] IntToByteArray(int value)
		{
			return Int32ToByteArray(value);
		}

		public static byte[] Int64ToByteArray(long value)
		{
			Union64 union = default(Union64);
			union.Value = value;
			byte[] array = new byte[8];
			array[0] = union.Byte0;
			array[1] = union.Byte1;
			array[2] = union.Byte2;
			array[3] = union.Byte3;
			array[4] = union.Byte4;
			array[5] = union.Byte5;
			array[6] = union.Byte6;
			array[7] = union.Byte7;
			return array;
		}

		public static byte[] Int32ToByteArray(int value)
		{
			Union64 union = default(Union64);
			union.Value = value;
			byte[] array = new byte[4];
			array[0] = union.Byte0;
			array[1] = union.Byte1;
			array[2] = union.Byte2;
			array[3] = union.Byte3;
			return array;
		}
		
		public static byte[] Int16ToByteArray(int value)
		{
			Union64 union = default(Union64);
			union.Value = value;
			byte[] array = new byte[2];
			array[0] = union.Byte0;
			array[1] = union.Byte1;
			return array;
		}

		public static int ByteArrayToInt(params byte[] value)
		{
			return ByteArrayToInt32(value);
		}

		public static int ByteArrayToInt16(params byte[] value)
		{
			Union64 union = default(Union64);
			byte[] array = new byte[2];
			// Reads exactly two bytes, so shorter input throws. The upper bytes stay zero, so the
			// result is 0 to 65535 without sign extension.
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = value[i];
			}

			union.Byte0 = array[0];
			union.Byte1 = array[1];
			return (int)union.Value;
		}
		
		public static int ByteArrayToInt32(params byte[] value)
		{
			Union64 union = default(Union64);
			byte[] array = new byte[4];
			// Copies all of value, so more than four bytes throws and fewer leave the high bytes
			// zero; { 0x34, 0x12 } gives 0x1234 on little-endian hardware.
			for (int i = 0; i < value.Length; i++)
			{
				array[i] = value[i];
			}

			union.Byte0 = array[0];
			union.Byte1 = array[1];
			union.Byte2 = array[2];
			union.Byte3 = array[3];
			return (int)union.Value;
		}

		public static long ByteArrayToInt64(params byte[] value)
		{
			Union64 union = default(Union64);
			byte[] array = new byte[8];
			for (int i = 0; i < value.Length; i++)
			{
				array[i] = value[i];
			}

			union.Byte0 = array[0];
			union.Byte1 = array[1];
			union.Byte2 = array[2];
			union.Byte3 = array[3];
			union.Byte4 = array[4];
			union.Byte5 = array[5];
			union.Byte6 = array[6];
			union.Byte7 = array[7];
			return union.Value;
		}

		public static byte[] InvertArray(byte[] b)
		{
			byte[] ret = new byte[b.Length];
			for (int i = 0; i < b.Length; i++)
			{
				ret[i] = b[b.Length - 1 - i];
			}

			return ret;
		}
	}
}
