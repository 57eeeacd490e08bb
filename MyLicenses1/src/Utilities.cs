namespace MyLicenses
{
    /// <summary>
    /// General purpose methods for working with buffers.
    /// </summary>
    class Utilities
    {
        /// <summary>
        /// Writes the specified value to the specified buffer.
        /// </summary>
        public static void Write(byte[] buffer, int index, ulong value)
        {
            // Bytes go out least significant first, so 0x0102030405060708 is stored as 08 07 06 05
            // 04 03 02 01. Nothing is checked: if fewer than 8 bytes follow index, the bytes that
            // fit are written before IndexOutOfRangeException is thrown.
            for (int ii = 0; ii < 8; ii++)
            {
                buffer[index + ii] = (byte)(value & 0xFF);
                value >>= 8;
            }
        }

        /// <summary>
        /// Writes the specified value to the specified buffer.
        /// </summary>
        public static void Write(byte[] buffer, int index, long value)
        {
            for (int ii = 0; ii < 8; ii++)
            {
                buffer[index + ii] = (byte)(value & 0xFF);
                // The shift on a long fills with the sign bit, but only 8 bytes are ever taken, so
                // the result is plain two's complement: -2 is stored as FE FF FF FF FF FF FF FF.
                value >>= 8;
            }
        }

        /// <summary>
        /// Writes the specified value to the specified buffer.
        /// </summary>
        public static void Write(byte[] buffer, int index, uint value)
        {
            // 0x12345678 is stored as 78 56 34 12.
            for (int ii = 0; ii < 4; ii++)
            {
                buffer[index + ii] = (byte)(value & 0xFF);
                value >>= 8;
            }
        }

        /// <summary>
        /// Writes the specified value to the specified buffer.
        /// </summary>
        public static void Write(byte[] buffer, int index, int value)
        {
            for (int ii = 0; ii < 4; ii++)
            {
                buffer[index + ii] = (byte)(value & 0xFF);
                // This is an arithmetic shift, but only the low 4 bytes are stored, so -1 is
                // written as FF FF FF FF.
                value >>= 8;
            }
        }

        /// <summary>
        /// Writes the specified value to the specified buffer.
        /// </summary>
        public static void Write(byte[] buffer, int index, ushort value)
        {
            buffer[index] = (byte)(value & 0xFF);
            value >>= 8;
            buffer[index + 1] = (byte)(value & 0xFF);
        }

        /// <summary>
        /// Reads an UInt64 from the specified buffer.
        /// </summary>
        public static ulong ReadUInt64(byte[] buffer, int index)
        {
            ulong value = 0;

            for (int ii = 0; ii < 8; ii++)
            {
                value <<= 8;
                // Walks from the last byte to the first, so each earlier byte ends up less
                // significant. This mirrors Write.
                value |= buffer[index + 7 - ii];
            }

            return value;
        }

        /// <summary>
        /// Reads an Int64 from the specified buffer.
        /// </summary>
        public static long ReadInt64(byte[] buffer, int index)
        {
            long value = 0;

            for (int ii = 0; ii < 8; ii++)
            {
                value <<= 8;
                // After 8 bytes all 64 bits are filled, so the top byte's high bit becomes the
                // sign: FE FF FF FF FF FF FF FF reads back as -2.
                value |= buffer[index + 7 - ii];
            }

            return value;
        }

        /// <summary>
        /// Reads an UInt32 from the specified buffer.
        /// </summary>
        public static uint ReadUInt32(byte[] buffer, int index)
        {
            uint value = 0;

            for (int ii = 0; ii < 4; ii++)
            {
                value <<= 8;
                value |= buffer[index + 3 - ii];
            }

            return value;
        }

        /// <summary>
        /// Reads an Int32 from the specified buffer.
        /// </summary>
        public static int ReadInt32(byte[] buffer, int index)
        {
            int value = 0;

            for (int ii = 0; ii < 4; ii++)
            {
                value <<= 8;
                // As in ReadInt64, the fourth byte supplies the sign, so FF FF FF FF reads back as
                // -1.
                value |= buffer[index + 3 - ii];
            }

            return value;
        }

        /// <summary>
        /// Reads an UInt16 from the specified buffer.
        /// </summary>
        public static ushort ReadUInt16(byte[] buffer, int index)
        {
            ushort value = buffer[index + 1];
            // The compound shift converts back to ushort, so only the two bytes survive. For bytes
            // 34 12 this gives 0x1234.
            value <<= 8;
            value |= buffer[index];
            return value;
        }

        /// <summary>
        /// Extracts a portion of the specified buffer.
        /// </summary>
        public static byte[] Extract(byte[] buffer, int index, int count)
        {
            byte[] extract = new byte[count];
            // A negative count makes the allocation above throw. If index + count runs past the
            // buffer, Array.Copy throws. A count of 0 returns an empty array.
            System.Array.Copy(buffer, index, extract, 0, count);
            return extract;
        }

        /// <summary>
        /// Extracts an ASCII encoded string from the specified buffer.
        /// </summary>
        public static string GetSzAscii(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            if (data.Length == 0)
            {
                return string.Empty;
            }

            int length = 0;

            // The text ends at the first zero byte, or at the end of the buffer if there is none.
            while (length < data.Length && data[length] != 0)
            {
                length++;
            }

            // Bytes above 0x7F do not survive ASCII decoding and come back as '?'.
            return System.Text.Encoding.ASCII.GetString(data, 0, length);
        }

        /// <summary>
        /// Extracts a string encoded in UTF-8 from the specified buffer.
        /// </summary>
        public static string GetSzUtf(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            if (data.Length == 0)
            {
                return string.Empty;
            }

            int length = 0;

            while (length < data.Length && data[length] != 0)
            {
                length++;
            }

            // Invalid UTF-8 sequences decode to U+FFFD rather than throwing.
            return System.Text.Encoding.UTF8.GetString(data, 0, length);
        }

        /// <summary>
        /// Extracts an ASCII encoded string from the specified buffer.
        /// </summary>
        public static string GetSzAscii(byte[] data, int index)
        {
            if (data == null)
            {
                return null;
            }

            if (data.Length == 0)
            {
                return string.Empty;
            }

            int length = 0;

            // The length is counted from index. An index equal to data.Length gives an empty
            // string. A larger index makes GetString throw, and a negative one fails on data[ii].
            for (int ii = index; ii < data.Length && data[ii] != 0; ii++)
            {
                length++;
            }

            return System.Text.Encoding.ASCII.GetString(data, index, length);
        }

        /// <summary>
        /// Extracts a string encoded in UTF-8 from the specified buffer.
        /// </summary>
        public static string GetSzUtf(byte[] data, int index)
        {
            if (data == null)
            {
                return null;
            }

            if (data.Length == 0)
            {
                return string.Empty;
            }

            int length = 0;

            // Same bounds as the ASCII overload: the length is counted from index, up to the first
            // zero byte or the end of data.
            for (int ii = index; ii < data.Length && data[ii] != 0; ii++)
            {
                length++;
            }

            return System.Text.Encoding.UTF8.GetString(data, index, length);
        }
    }
}
