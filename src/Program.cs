using DatasetReadWrite.Dataset;
using DatasetReadWrite.RecordFile;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DatasetReadWriteApplication
{
    class CommandLineOptions
    {
        public RecordType OutputType { get; set; } = RecordType.Srec;
        string outputPath = null;
        public string OutputPath { get => outputPath; set => outputPath = value; }

        uint? startAddress = null;
        public uint? StartAddress { get => startAddress; set => startAddress = value; }

        /// <summary>
        /// -1 means no fill byte was given; a fill value is always 0 to 255.
        /// </summary>
        int fillGaps = -1;
        public int FillGaps { get => fillGaps; set => fillGaps = value; }

        bool removeGaps = false;
        public bool RemoveGaps { get => removeGaps; set => removeGaps = value; }

        List<System.IO.FileInfo> inputFiles = null;
        public List<System.IO.FileInfo> InputFiles
        {
            get
            {
                if (inputFiles == null)
                    inputFiles = new List<System.IO.FileInfo>();
                return inputFiles;
            }
            set => inputFiles = value;
        }

        public Tuple<UInt32, UInt32> TakeRange { get; set; } = null;

        public Tuple<UInt32, UInt32> TrimRange { get; set; } = null;

        public bool IsHelp { get; private set; } = false;

        public bool ParseArguments(String[] args)
        {
            // Only an empty argument list returns false.
            if (args.Length == 0)
                return false;

            if (args.Any(i => i.StartsWith(@"\?")))
                IsHelp = true;

            // Every argument not starting with a backslash counts as an input file, including
            // misspelled switches without one.
            foreach (String file in args.Where(i => !i.StartsWith(@"\")))
                InputFiles.Add(new System.IO.FileInfo(file));

            // A missing output switch turns on help, yet parsing continues and still returns true.
            if (args.Any(i => i.StartsWith(@"\o:")))
            {
                outputPath = args.Where(i => i.StartsWith(@"\o:")).First().ToString();
                outputPath = outputPath.Substring(@"\o:".Length);
            }
            else
                IsHelp = true;

            if (args.Any(i => i.StartsWith(@"\rt:")))
            {
                // An unknown format letter keeps the default S-record type.
                switch (args.Where(i => i.StartsWith(@"\rt:")).First().ToString().Substring(@"\rt:".Length))
                {
                    case "s":
                        OutputType = RecordType.Srec;
                        break;
                    case "b":
                        OutputType = RecordType.Binary;
                        break;
                    case "h":
                        OutputType = RecordType.Hex;
                        break;
                }
            }

            if (args.Any(i => i.StartsWith(@"\sa:")))
            {
                // Only the first "\sa:" switch is read; the value is hexadecimal without a prefix,
                // so "\sa:8000" gives 0x8000 (32768), and a value over FFFFFFFF throws
                // OverflowException.
                startAddress = Convert.ToUInt32(args.Where(i => i.StartsWith(@"\sa:")).First().ToString().Substring(@"\sa:".Length),16);
            }

            if (args.Any(i => i.StartsWith(@"\take:")))
            {
                String[] range = args.Where(i => i.StartsWith(@"\take:")).First().ToString().Substring(@"\take:".Length).Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                // Both ends are hex; "\take:1000,1FFF" gives (0x1000, 0x1FFF). Fewer than two
                // entries after empty ones are removed throws IndexOutOfRangeException.
                TakeRange = new Tuple<uint, uint>( Convert.ToUInt32(range[0],16),Convert.ToUInt32(range[1],16));
            }

            if (args.Any(i => i.StartsWith(@"\trim:")))
            {
                String[] range = args.Where(i => i.StartsWith(@"\trim:")).First().ToString().Substring(@"\trim:".Length).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                TrimRange = new Tuple<uint, uint>(Convert.ToUInt32(range[0], 16), Convert.ToUInt32(range[1], 16));
            }

            if (args.Any(i => i.StartsWith(@"\g:")))
            {
                // Only the single character after "\g:" picks the mode; any other letter leaves
                // both gap settings unchanged.
                switch (args.Where(i => i.StartsWith(@"\g:")).First().ToString().Substring(@"\g:".Length, 1))
                {
                    case "f":
                        // The byte is read from the first "\g:f:" switch, so "\g:f:FF" gives 255;
                        // a value above FF overflows a byte and throws.
                        fillGaps = Convert.ToByte(args.Where(i => i.StartsWith(@"\g:f:")).First().ToString().Substring(@"\g:f:".Length), 16);
                        break;
                    case "r":
                        removeGaps = true;
                        break;
                }
            }

            return true;
        }
    }
}
