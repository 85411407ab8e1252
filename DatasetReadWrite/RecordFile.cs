using System.Collections.Generic;
using System.IO;
using DatasetReadWrite.Dataset;

namespace DatasetReadWrite
{
    /// <summary>
    /// A memory record file: its image, read from a stream or built by merging, and its format.
    /// </summary>
    public class RecordFile
    {
        public enum RecordType
        {
            SRecord,
            Binary,
            IntelHexRecord,
            // The command line's spellings.
            Srec = SRecord,
            Hex = IntelHexRecord
        }

        /// <summary>
        /// Data bytes a written line holds at most.
        /// </summary>
        readonly int bytesPerLine;

        public MemoryRecord MemoryRecord { get; private set; }

        public bool isS19 => MemoryRecord is SRecord;

        /// <summary>
        /// An empty record of the given format, writing at most bytesPerLine data bytes a line.
        /// </summary>
        public RecordFile(int bytesPerLine, RecordType type)
        {
            this.bytesPerLine = bytesPerLine;
            switch (type)
            {
                case RecordType.SRecord:
                    MemoryRecord = new SRecord();
                    break;
                case RecordType.IntelHexRecord:
                    MemoryRecord = new HexRecord();
                    break;
                default:
                    MemoryRecord = new MemoryRecord();
                    break;
            }
        }

        /// <summary>
        /// Reads a raw binary image (byte i at address i), or else an S-record or Intel HEX
        /// file, told apart by the first character of the first line.
        /// </summary>
        public RecordFile(Stream stream, bool binary) : this(16, RecordType.Binary)
        {
            if (binary)
            {
                int value;
                for (uint address = 0; (value = stream.ReadByte()) >= 0; address++)
                {
                    MemoryRecord.Data.Add(new HexData(address, (byte)value));
                }
                return;
            }
            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim() != "")
                    {
                        lines.Add(line.Trim());
                    }
                }
            }
            if (lines.Count > 0 && lines[0].StartsWith("S"))
            {
                MemoryRecord = new SRecord(lines);
            }
            else if (lines.Count > 0 && lines[0].StartsWith(":"))
            {
                MemoryRecord = new HexRecord(lines);
            }
            else
            {
                throw new InvalidDataException("The file is neither an S-record nor an Intel HEX file.");
            }
        }

        /// <summary>
        /// Writes the image in the record's format.
        /// </summary>
        public void SaveRecord(Stream stream)
        {
            MemoryRecord.SaveData(stream, bytesPerLine);
        }
    }
}
