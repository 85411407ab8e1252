using System;
using System.Collections.Generic;
using System.Linq;

namespace DatasetReadWrite
{
    /// <summary>
    /// One line of an S-record or Intel HEX file, kept as its text so that it can be written
    /// out again as it was read.
    /// </summary>
    public abstract class RecordLine
    {
        public string Text { get; protected set; }

        /// <summary>
        /// The byte pairs of a line's text from the given index on.
        /// </summary>
        internal static byte[] ParseBytes(string text, int start)
        {
            byte[] bytes = new byte[(text.Length - start) / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(text.Substring(start + 2 * i, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// The big-endian number in length bytes from start on.
        /// </summary>
        internal static uint ReadNumber(byte[] bytes, int start, int length)
        {
            return bytes.Skip(start).Take(length).Aggregate(0u, (number, b) => number << 8 | b);
        }

        /// <summary>
        /// The low length bytes of the address, most significant first.
        /// </summary>
        internal static IEnumerable<byte> AddressBytes(uint address, int length)
        {
            return Enumerable.Range(0, length).Select(i => (byte)(address >> (8 * (length - 1 - i))));
        }

        protected static string Compose(string prefix, List<byte> body, byte checksum)
        {
            return prefix + string.Concat(body.Select(b => b.ToString("X2"))) + checksum.ToString("X2");
        }
    }
}
