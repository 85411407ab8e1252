/*
 * Runs the program's entry point by reflection with command-line arguments. Input files are
 * written into a new temporary folder for each test instance. Each test checks the exit code, the
 * printed usage or the output file. The output is read back through RecordFile and rendered as
 * address=character pairs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DatasetReadWrite;
using Xunit;

namespace DatasetReadWriteApplication.Tests
{
    /// <summary>
    /// Runs the program's Main as it is started, on files made in a fresh folder.
    /// </summary>
    public class CommandLineTests
    {
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        string Input(string name, string text)
        {
            File.WriteAllText(Path.Combine(folder, name), text);
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// The entry point is looked up in the assembly that holds MergeMemoryRecords. The whole
        /// argument array is passed as its single parameter, and the result is cast to the int exit
        /// code.
        /// </summary>
        static int Main(params string[] args)
        {
            return (int)typeof(MergeMemoryRecords).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        static string Bytes(string path, bool binary)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return string.Join(" ", new RecordFile(stream, binary).MemoryRecord.Data.Select(d => d.Address.ToString("X") + "=" + (char)d.Value));
            }
        }

        [Fact]
        public void MergesRecordsAndABinaryAtTheStartAddressIntoIntelHex()
        {
            // The inputs are merged in argument order. b's bytes at 0x11 and 0x12 replace a's
            // there, and the binary's byte sits at address 0.
            string a = Input("a.s19", "S1060010414243E2\nS9030000FC\n");
            string b = Input("b.mot", "S10500115859FF\n");
            string c = Input("c.bin", "z");
            string output = Path.Combine(folder, "out.hex");

            // Per the expected result, \sa moves the merged image so that its lowest address lands
            // at 0x8000. The binary's 0 becomes 0x8000, and a's 0x10 becomes 0x8010.
            Assert.Equal(0, Main(a, b, c, @"\o:" + output, @"\rt:h", @"\sa:8000"));
            Assert.Equal("8000=z 8010=A 8011=X 8012=Y", Bytes(output, false));
            Assert.StartsWith(":", File.ReadAllText(output));
        }

        [Fact]
        public void WithoutAnOutputPrintsTheUsageAndWritesNothing()
        {
            string a = Input("a.s19", "S1060010414243E2\n");
            // Console output is redirected to capture the usage text, and restored in finally so
            // that a failure leaves the console as it was.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Assert.Equal(0, Main(a, @"\g:r"));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains(@"\take:A,B", printed.ToString());
            // Exit code 0 with no \o option still creates no file; only the input remains.
            Assert.Equal(new[] { a }, Directory.GetFiles(folder));
        }

        /// <summary>
        /// a holds 0x10 and 0x11, and b holds 0x14. \g:f fills 0x12–0x13 with 0x2D, and \g:r closes
        /// the gap so that C lands at 0x12. \take keeps 0x11–0x14 inclusive, and \trim drops
        /// 0x11–0x13 inclusive. \sa moves the image to 0x8000 and keeps the gap.
        /// </summary>
        [Theory]
        [InlineData(@"\g:f:2D", "10=A 11=B 12=- 13=- 14=C")]
        [InlineData(@"\g:r", "10=A 11=B 12=C")]
        [InlineData(@"\take:11,14", "11=B 14=C")]
        [InlineData(@"\trim:11,13", "10=A 14=C")]
        [InlineData(@"\sa:8000", "8000=A 8001=B 8004=C")]
        public void OptionsShapeTheMergedImage(string option, string expected)
        {
            string a = Input("a.s19", "S1050010414200\n");
            string b = Input("b.hex", ":01001400438D\n");
            string output = Path.Combine(folder, "out.s19");

            Assert.Equal(0, Main(a, b, @"\o:" + output, option));
            Assert.Equal(expected, Bytes(output, false));
        }

        [Theory]
        [InlineData(@"\rt:x", "S1")]
        [InlineData(@"\rt:s", "S1")]
        [InlineData(@"\rt:h", ":")]
        [InlineData(@"\rt:b", "AB")]
        public void OutputTypeFollowsTheSwitch(string option, string start)
        {
            string a = Input("a.s19", "S1050010414200\n");
            // The output has no extension, so only the \rt switch decides the format. Per these
            // cases, x gives the same S-record output as s, and b writes the raw bytes.
            string output = Path.Combine(folder, "out");

            Assert.Equal(0, Main(a, @"\o:" + output, option));
            Assert.StartsWith(start, File.ReadAllText(output));
        }

        [Fact]
        public void AMissingInputOrABadValueEndsWithAnErrorCode()
        {
            string output = Path.Combine(folder, "out.s19");
            string a = Input("a.s19", "S1050010414200\n");

            // A missing input and a non-hex start address both end with exit code 1. Neither run
            // leaves an output file.
            Assert.Equal(1, Main(Path.Combine(folder, "missing.s19"), @"\o:" + output));
            Assert.Equal(1, Main(a, @"\o:" + output, @"\sa:XYZ"));
            Assert.False(File.Exists(output));
        }
    }
}
