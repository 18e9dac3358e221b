/*
 * Converts integer and floating-point values between the machine's byte order and big- or
 * little-endian order. Each public method checks BitConverter.IsLittleEndian, then either returns
 * its input or passes it to the private swapByteOrder overload of the same type. That overload
 * reverses the bytes, using shifts and masks for integers and a reversed byte array for
 * floating-point values. No state is kept, so the methods can be called in any order from any
 * thread.
 */
using System;
using System.Net.Sockets;
using System.Text;


namespace SimpleFramework {
    /// <summary>
    /// 大小端转换
    /// </summary>
    public class Converter {
        /// <summary>
        /// 转大端序
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int GetBigEndian(int value) {
            // IsLittleEndian is fixed for a machine. On a little-endian host every GetBigEndian
            // overload swaps and every GetLittleEndian overload returns its input unchanged, and a
            // big-endian host does the reverse. Swapping twice restores the value, so the same
            // call also turns a big-endian value read off the wire back into host order.
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else
                return value;
        }

        public static ushort GetBigEndian(ushort value) {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else
                return value;
        }

        public static uint GetBigEndian(uint value) {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else
                return value;
        }

        public static long GetBigEndian(long value) {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else
                return value;
        }

        /// <summary>
        /// The returned double carries the reversed bytes, so its numeric value usually differs
        /// from the input; only its bytes, as BitConverter.GetBytes would give them, are in
        /// big-endian order.
        /// </summary>
        public static double GetBigEndian(double value) {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else
                return value;
        }

        public static float GetBigEndian(float value) {
            if (BitConverter.IsLittleEndian)
                return swapByteOrder(value);
            else
                return value;
        }
        /// <summary>
        /// 转小端序
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int GetLittleEndian(int value) {
            if (BitConverter.IsLittleEndian)
                return value;
            else
                return swapByteOrder(value);
        }

        public static uint GetLittleEndian(uint value) {
            if (BitConverter.IsLittleEndian)
                return value;
            else
                return swapByteOrder(value);
        }

        public static ushort GetLittleEndian(ushort value) {
            if (BitConverter.IsLittleEndian)
                return value;
            else
                return swapByteOrder(value);
        }
        public static double GetLittleEndian(double value) {
            if (BitConverter.IsLittleEndian)
                return value;
            else
                return swapByteOrder(value);
        }

        //转换大小端的格式
        private static int swapByteOrder(int value) {
            // On a negative int the arithmetic shift fills the high bits with ones, and the 0xFF
            // mask strips them. Example: 0x12345678 gives HH 0x12, MH 0x3400, ML 0x560000 and LL
            // 0x78000000, so ret is 0x78563412.
            var HH = (value >> 24) & 0xFF;
            var MH = (value >> 8) & 0xFF00;
            var ML = (value << 8) & 0xFF0000;
            // The left-shifted int is widened to long for the mask, and the cast back keeps the
            // low 32 bits, which puts the former low byte in the top byte; the result can be
            // negative.
            var LL = (int)((value << 24) & 0xFF000000L);
            int ret = HH | MH | ML | LL;
            return ret;
        }

        private static long swapByteOrder(long value) {
            // Shifting an unsigned copy makes >> fill with zeros, so each masked term holds
            // exactly one byte; 0x0102030405060708 becomes 0x0807060504030201.
            ulong uvalue = (ulong)value;
            ulong ret = (uvalue >> 56) & 0x00000000000000FF
                | (uvalue >> 40) & 0x000000000000FF00
                | (uvalue >> 24) & 0x0000000000FF0000
                | (uvalue >> 8) & 0x00000000FF000000
                | (uvalue << 8) & 0x000000FF00000000
                | (uvalue << 24) & 0x0000FF0000000000
                | (uvalue << 40) & 0x00FF000000000000
                | (uvalue << 56) & 0xFF00000000000000;
            return (long)ret;
        }

        private static ushort swapByteOrder(ushort value) {
            // The ushort is promoted to int for the shifts and cast back at the end; 0x1234 gives
            // HH 0x12 and LH 0x3400, so the result is 0x3412.
            var HH = (value >> 8) & 0xFF;
            var LH = (value << 8) & 0xFF00;
            ushort ret = (ushort)(HH | LH);
            return ret;
        }


        private static uint swapByteOrder(uint value) {
            var HH = (value >> 24) & 0xFF;
            var MH = (value >> 8) & 0xFF00;
            var ML = (value << 8) & 0xFF0000;
            var LL = (value << 24) & 0xFF000000;
            uint ret = HH | MH | ML | LL;
            return ret;
        }

        private static double swapByteOrder(double value) {
            byte[] temp = BitConverter.GetBytes(value);
            Array.Reverse(temp, 0, temp.Length);
            return BitConverter.ToDouble(temp, 0);
        }

        private static float swapByteOrder(float value) {
            // Reverses all 4 bytes of the float.
            byte[] temp = BitConverter.GetBytes(value);
            Array.Reverse(temp, 0, temp.Length);
            return BitConverter.ToSingle(temp, 0);
        }
    }
}
