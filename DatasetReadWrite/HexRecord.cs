/*
 * Reads and writes Intel HEX images. Each text line becomes a HexRecordLine, whose type is the
 * fourth byte after the colon. The reading constructor walks the lines in order and keeps a
 * running base address. Extended segment lines set it to their value times 16, and extended linear
 * lines to their value times 65536. Every data line that follows adds its 16-bit address to that
 * base, and its bytes go into the inherited Data list. Saving does not reuse the address or data
 * lines it read. It regroups Data through DataLines and emits fresh address and data lines, then
 * any start-address lines kept from reading, then an end-of-file line.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DatasetReadWrite.Dataset;

namespace DatasetReadWrite
{
    /// <summary>
    /// The values equal the record type byte of a line. Any other byte still casts, and the reading
    /// switch passes it by.
    /// </summary>
    public enum HexRecordTypeDef
    {
        DataRecord = 0,
        EndOfFile = 1,
        ExtendedSegmentAddr = 2,
        StartSegmentAddr = 3,
        ExtendedLinearAddr = 4,
        StartLinearAddr = 5
    }

    public class HexRecordLine : RecordLine
    {
        public HexRecordTypeDef RecordType { get; set; }

        public HexRecordLine(string text)
        {
            Text = text;
            // ParseBytes skips the colon, so index 0 is the count, 1–2 the address and 3 the type.
            // For ":00000001FF" the bytes are 00 00 00 01 FF, so the type is 1, EndOfFile.
            RecordType = (HexRecordTypeDef)ParseBytes(text, 1)[3];
        }

        internal static string Format(HexRecordTypeDef type, uint address, IEnumerable<byte> data)
        {
            // Only the low 16 bits of the address go in. The count inserted next is the body
            // length minus the two address bytes and the type byte, which is the data length.
            List<byte> body = AddressBytes(address, 2).Concat(new[] { (byte)type }).Concat(data).ToList();
            body.Insert(0, (byte)(body.Count - 3));
            // The checksum is the two's complement of the sum of all bytes, count included. For
            // end-of-file the body is 00 00 00 01, the sum is 1, and the checksum is 0xFF, giving
            // ":00000001FF".
            return Compose(":", body, (byte)-body.Sum(b => b));
        }
    }

    /// <summary>
    /// An Intel HEX image with every line read.
    /// </summary>
    public class HexRecord : MemoryRecord
    {
        public List<HexRecordLine> Lines { get; set; } = new List<HexRecordLine>();

        public HexRecord()
        {
        }

        internal HexRecord(IEnumerable<string> lines)
        {
            // The base carries over from line to line and starts at 0. A file with no extended
            // address lines therefore maps to its plain 16-bit addresses.
            uint baseAddress = 0;
            foreach (string text in lines)
            {
                HexRecordLine line = new HexRecordLine(text);
                Lines.Add(line);
                // Count, address (2 bytes), type, data, checksum.
                byte[] bytes = RecordLine.ParseBytes(text, 1);
                switch (line.RecordType)
                {
                    case HexRecordTypeDef.DataRecord:
                        // Data bytes start at index 4, and bytes[0] of them are read; the checksum
                        // after them is not taken.
                        uint address = baseAddress + RecordLine.ReadNumber(bytes, 1, 2);
                        for (int i = 4; i < 4 + bytes[0]; i++)
                        {
                            Data.Add(new HexData(address++, bytes[i]));
                        }
                        break;
                    case HexRecordTypeDef.ExtendedSegmentAddr:
                        // A segment value of 0x1000 gives a base of 0x10000.
                        baseAddress = RecordLine.ReadNumber(bytes, 4, 2) << 4;
                        break;
                    case HexRecordTypeDef.ExtendedLinearAddr:
                        // A linear value of 0x0800 gives a base of 0x08000000.
                        baseAddress = RecordLine.ReadNumber(bytes, 4, 2) << 16;
                        break;
                    case HexRecordTypeDef.StartSegmentAddr:
                    case HexRecordTypeDef.StartLinearAddr:
                        HaveSpecialLines = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Data lines, with an extended linear address line wherever the upper 16 bits of the
        /// address change, then the start-address lines held and the end-of-file line.
        /// </summary>
        internal override void SaveData(Stream stream, int bytesPerLine)
        {
            // Because this starts at 0, runs below 0x10000 get no extended line at all.
            uint upper = 0;
            // The last argument leaves the caller's stream open after the writer is disposed.
            using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII, 1024, true))
            {
                foreach (List<HexData> run in DataLines(bytesPerLine))
                {
                    // DataLines never lets a run cross a 64 KiB boundary, so the first byte's
                    // upper bits hold for the whole run.
                    if (run[0].Address >> 16 != upper)
                    {
                        upper = run[0].Address >> 16;
                        // The upper 16 bits go in as the line's data, with 0 as its address. For
                        // 0x0800FFFE this writes ":020000040800F2".
                        writer.WriteLine(HexRecordLine.Format(HexRecordTypeDef.ExtendedLinearAddr, 0, RecordLine.AddressBytes(upper, 2)));
                    }
                    writer.WriteLine(HexRecordLine.Format(HexRecordTypeDef.DataRecord, run[0].Address, run.Select(d => d.Value)));
                }
                // Start-address lines are written back as they were read.
                foreach (HexRecordLine line in Lines.Where(l => l.RecordType == HexRecordTypeDef.StartSegmentAddr || l.RecordType == HexRecordTypeDef.StartLinearAddr))
                {
                    writer.WriteLine(line.Text);
                }
                writer.WriteLine(HexRecordLine.Format(HexRecordTypeDef.EndOfFile, 0, new byte[0]));
            }
        }
    }
}
