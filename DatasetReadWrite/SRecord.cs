using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DatasetReadWrite.Dataset;

namespace DatasetReadWrite
{
    public enum SRecordTypeDef
    {
        HeadRecord,
        DataRecord,
        SymbolRecord,
        CountRecord,
        EndMemRecord
    }

    public class SRecordLine : RecordLine
    {
        /// <summary>
        /// The kind of each line by the digit after the S: S0 head, S1 to S3 data, S4 symbol,
        /// S5 and S6 count, S7 to S9 termination with the start address.
        /// </summary>
        static readonly SRecordTypeDef[] typesByDigit =
        {
            SRecordTypeDef.HeadRecord, SRecordTypeDef.DataRecord, SRecordTypeDef.DataRecord, SRecordTypeDef.DataRecord,
            SRecordTypeDef.SymbolRecord, SRecordTypeDef.CountRecord, SRecordTypeDef.CountRecord,
            SRecordTypeDef.EndMemRecord, SRecordTypeDef.EndMemRecord, SRecordTypeDef.EndMemRecord
        };

        public SRecordTypeDef RecordType { get; set; }

        public SRecordLine(string text)
        {
            Text = text;
            RecordType = typesByDigit[text[1] - '0'];
        }

        /// <summary>
        /// The text of a data line (S1, S2, S3) or of a termination (S9, S8, S7), whose
        /// addresses take 2, 3 and 4 bytes in that order.
        /// </summary>
        internal static string Format(int type, uint address, IEnumerable<byte> data)
        {
            List<byte> body = AddressBytes(address, type < 4 ? type + 1 : 11 - type).Concat(data).ToList();
            body.Insert(0, (byte)(body.Count + 1));
            return Compose("S" + type, body, (byte)~body.Sum(b => b));
        }
    }

    /// <summary>
    /// A Motorola S-record image with every line read.
    /// </summary>
    public class SRecord : MemoryRecord
    {
        public List<SRecordLine> Lines { get; set; } = new List<SRecordLine>();

        public SRecord()
        {
        }

        internal SRecord(IEnumerable<string> lines)
        {
            foreach (string text in lines)
            {
                SRecordLine line = new SRecordLine(text);
                Lines.Add(line);
                if (line.RecordType == SRecordTypeDef.DataRecord)
                {
                    // Count, address, data, checksum; the count covers all after itself.
                    byte[] bytes = RecordLine.ParseBytes(text, 2);
                    int addressLength = text[1] - '0' + 1;
                    uint address = RecordLine.ReadNumber(bytes, 1, addressLength);
                    for (int i = 1 + addressLength; i < bytes[0]; i++)
                    {
                        Data.Add(new HexData(address++, bytes[i]));
                    }
                }
                else if (line.RecordType != SRecordTypeDef.CountRecord)
                {
                    HaveSpecialLines = true;
                }
            }
        }

        /// <summary>
        /// Head lines, data lines as wide as the highest address needs, then symbol and
        /// termination lines; a matching termination is added when none is held.
        /// </summary>
        internal override void SaveData(Stream stream, int bytesPerLine)
        {
            uint highest = Data.Count > 0 ? Data.Max(d => d.Address) : 0;
            int type = highest > 0xFFFFFF ? 3 : highest > 0xFFFF ? 2 : 1;
            using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII, 1024, true))
            {
                foreach (SRecordLine line in Lines.Where(l => l.RecordType == SRecordTypeDef.HeadRecord))
                {
                    writer.WriteLine(line.Text);
                }
                foreach (List<HexData> run in DataLines(bytesPerLine))
                {
                    writer.WriteLine(SRecordLine.Format(type, run[0].Address, run.Select(d => d.Value)));
                }
                foreach (SRecordLine line in Lines.Where(l => l.RecordType == SRecordTypeDef.SymbolRecord || l.RecordType == SRecordTypeDef.EndMemRecord))
                {
                    writer.WriteLine(line.Text);
                }
                if (!Lines.Any(l => l.RecordType == SRecordTypeDef.EndMemRecord))
                {
                    writer.WriteLine(SRecordLine.Format(10 - type, 0, new byte[0]));
                }
            }
        }
    }
}
