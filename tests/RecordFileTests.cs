/*
 * Tests RecordFile and the record classes on in-memory streams. Read parses text through the
 * non-binary path. Save writes a record and drops carriage returns, so expected text uses bare
 * newlines. Image builds a record from ASCII characters at consecutive addresses, with 16 bytes a
 * line. Most tests write, read the result back and compare the bytes as address=character pairs.
 */
using System.IO;
using System.Linq;
using System.Text;
using DatasetReadWrite;
using Xunit;

namespace DatasetReadWriteApplication.Tests
{
    public class RecordFileTests
    {
        static RecordFile Read(string text)
        {
            return new RecordFile(new MemoryStream(Encoding.ASCII.GetBytes(text)), false);
        }

        static string Save(RecordFile record)
        {
            MemoryStream stream = new MemoryStream();
            record.SaveRecord(stream);
            // WriteLine ends lines with the platform newline, so removing '\r' lets the same
            // expectations hold on every platform.
            return Encoding.ASCII.GetString(stream.ToArray()).Replace("\r", "");
        }

        static RecordFile Image(RecordFile.RecordType type, uint address, string bytes)
        {
            RecordFile record = new RecordFile(16, type);
            foreach (byte b in Encoding.ASCII.GetBytes(bytes))
            {
                record.MemoryRecord.Data.Add(new HexData(address++, b));
            }
            return record;
        }

        static string Bytes(RecordFile record)
        {
            return string.Join(" ", record.MemoryRecord.Data.Select(d => d.Address.ToString("X") + "=" + (char)d.Value));
        }

        /// <summary>
        /// Eighteen bytes at 16 a line give two data lines and a termination. The width follows the
        /// highest address. 0x10+17 stays under 0x10000, so S1 and S9 are used. 0x123456+17 exceeds
        /// 0xFFFF, so S2 and S8. 0x12345678+17 exceeds 0xFFFFFF, so S3 and S7.
        /// </summary>
        [Theory]
        [InlineData(0x0010u, "S1", "S9")]
        [InlineData(0x123456u, "S2", "S8")]
        [InlineData(0x12345678u, "S3", "S7")]
        public void SRecordIsWrittenAsWideAsTheHighestAddressAndReadBack(uint address, string data, string end)
        {
            RecordFile record = Image(RecordFile.RecordType.SRecord, address, "0123456789abcdefXY");
            string[] lines = Save(record).Split('\n').Where(l => l != "").ToArray();

            Assert.Equal(new[] { data, data, end }, lines.Select(l => l.Substring(0, 2)));
            RecordFile read = Read(string.Join("\n", lines));
            Assert.True(read.isS19);
            Assert.Equal(Bytes(record), Bytes(read));
        }

        [Fact]
        public void SRecordLinesCarryTheirChecksums()
        {
            // The data line is count 06, address 00 10, and data 41 42 43. Its bytes sum to 0xDC,
            // and the one's complement gives 0x23. The added S9 line has count 03 and address 00
            // 00, and ~3 gives 0xFC.
            Assert.Equal("S106001041424323\nS9030000FC\n", Save(Image(RecordFile.RecordType.SRecord, 0x10, "ABC")));
        }

        [Fact]
        public void IntelHexWritesExtendedLinearAddressesWhereTheUpperBitsChange()
        {
            // a and b fall at 0x0800FFFE–FFFF and c at 0x08010000. The run is cut at the 64 KiB
            // boundary, and an extended linear line is written for each upper value. The first of
            // these sums to 0x0E, and its checksum is -0x0E, which is 0xF2.
            RecordFile record = Image(RecordFile.RecordType.IntelHexRecord, 0x0800FFFE, "abcd");
            string text = Save(record);

            Assert.Equal(":020000040800F2\n:02FFFE0061623E\n:020000040801F1\n:02000000636437\n:00000001FF\n", text);
            RecordFile read = Read(text);
            Assert.False(read.isS19);
            // Extended address lines alone do not set HaveSpecialLines; only start-address lines
            // do in Intel HEX.
            Assert.False(read.MemoryRecord.HaveSpecialLines);
            Assert.Equal(Bytes(record), Bytes(read));
        }

        [Fact]
        public void IntelHexAppliesExtendedSegmentAddresses()
        {
            // A segment of 0x1000 shifted left by 4 gives 0x10000, which is then added to the data
            // line's address 0.
            RecordFile read = Read(":020000021000EC\n:0100000055AA\n:00000001FF\n");

            Assert.Equal(0x10000u, read.MemoryRecord.Data.Single().Address);
        }

        [Fact]
        public void BinaryPutsByteIAtAddressIAndWritesInAddressOrder()
        {
            RecordFile read = new RecordFile(new MemoryStream(Encoding.ASCII.GetBytes("xyz")), true);
            Assert.Equal("0=x 1=y 2=z", Bytes(read));

            RecordFile record = Image(RecordFile.RecordType.Binary, 8, "cd");
            record.MemoryRecord.MergeMemoryRecords(Image(RecordFile.RecordType.Binary, 2, "ab").MemoryRecord);
            // A binary save writes the bytes in address order and nothing for the gap between 3
            // and 8, so "ab" at 2 and "cd" at 8 come out as "abcd".
            Assert.Equal("abcd", Save(record));
        }

        [Fact]
        public void TextThatIsNeitherFormatIsRefused()
        {
            Assert.Throws<InvalidDataException>(() => Read("hello\n"));
        }

        [Fact]
        public void MergeLetsTheLaterByteWinAndSaysSo()
        {
            RecordFile merged = new RecordFile(16, RecordFile.RecordType.Binary);

            // The first merge goes into an empty image, so nothing is overwritten. The second
            // overlaps at 2 and 3 and returns true. The third adds 9 alone and returns false.
            Assert.False(merged.MemoryRecord.MergeMemoryRecords(Image(RecordFile.RecordType.Binary, 0, "abcd").MemoryRecord));
            Assert.True(merged.MemoryRecord.MergeMemoryRecords(Image(RecordFile.RecordType.Binary, 2, "XYZ").MemoryRecord));
            Assert.False(merged.MemoryRecord.MergeMemoryRecords(Image(RecordFile.RecordType.Binary, 9, "q").MemoryRecord));
            Assert.Equal("0=a 1=b 2=X 3=Y 4=Z 9=q", Bytes(merged));
        }

        [Fact]
        public void GapsAreFilledOrRemovedBetweenTheLowestAndHighestAddress()
        {
            RecordFile record = Image(RecordFile.RecordType.Binary, 5, "c");
            record.MemoryRecord.MergeMemoryRecords(Image(RecordFile.RecordType.Binary, 2, "ab").MemoryRecord);
            // Only 4 lies between the lowest address 2 and the highest 5, so only it gets the fill
            // byte.
            record.MemoryRecord.FillAddressGapsOnData((byte)'-');
            Assert.Equal("2=a 3=b 4=- 5=c", Bytes(record));

            record = Image(RecordFile.RecordType.Binary, 9, "c");
            // AddRange leaves Data out of order. RemoveAddressGapsOnData sorts first and then
            // renumbers from the lowest address, so 4 and 5 stay and 9 becomes 6.
            record.MemoryRecord.Data.AddRange(Image(RecordFile.RecordType.Binary, 4, "ab").MemoryRecord.Data);
            record.MemoryRecord.RemoveAddressGapsOnData();
            Assert.Equal("4=a 5=b 6=c", Bytes(record));
        }

        [Fact]
        public void SRecordSpecialLinesAreKeptAndWrittenAroundTheData()
        {
            RecordFile read = Read("S00600004844521B\nS106001041424323\nS5030001FB\nS9031000EC\n");

            Assert.True(read.MemoryRecord.HaveSpecialLines);
            Assert.Equal(new[] { SRecordTypeDef.HeadRecord, SRecordTypeDef.DataRecord, SRecordTypeDef.CountRecord, SRecordTypeDef.EndMemRecord },
                (read.MemoryRecord as SRecord).Lines.Select(l => l.RecordType).ToArray());
            // On save the S0 head line comes before the data and the S9 line after it. The S5
            // count line is not written. Because a termination line is held, no new one is added.
            Assert.Equal("S00600004844521B\nS106001041424323\nS9031000EC\n", Save(read));
        }

        [Fact]
        public void IntelHexStartAddressLinesAreKeptAndWrittenBeforeTheEnd()
        {
            RecordFile read = Read(":0100000055AA\n:040000050000800077\n:00000001FF\n");

            Assert.True(read.MemoryRecord.HaveSpecialLines);
            // The data line is regenerated with the same text: 1+0x55 is 0x56, and its negation is
            // 0xAA. The start-address line is written back as read, just before end-of-file.
            Assert.Equal(":0100000055AA\n:040000050000800077\n:00000001FF\n", Save(read));
        }
    }
}
