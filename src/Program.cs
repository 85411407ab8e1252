/*
 * Turns command-line arguments into options and then does one of three things: it opens the merge
 * window when there are no arguments, prints the usage text for help, or merges the input files
 * and writes one output file. ParseArguments must run before Main reads IsHelp or Merge reads any
 * option. Any exception from parsing, reading or writing ends in Main, which prints the message
 * and returns 1.
 */
using DatasetReadWrite.Dataset;
using static DatasetReadWrite.RecordFile;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using DatasetReadWrite;

namespace DatasetReadWriteApplication
{
    /// <summary>
    /// Holds the parsed switches. A switch is an argument starting with a backslash, and when a
    /// switch is repeated only its first occurrence counts.
    /// </summary>
    class CommandLineOptions
    {
        public RecordType OutputType { get; set; } = RecordType.Srec;
        string outputPath = null;
        public string OutputPath { get => outputPath; set => outputPath = value; }

        uint? startAddress = null;
        public uint? StartAddress { get => startAddress; set => startAddress = value; }

        /// <summary>
        /// The value -1 means no fill. A parsed fill byte is always 0 to 255, so Merge's check for
        /// zero or more tells the two apart.
        /// </summary>
        int fillGaps = -1;
        public int FillGaps { get => fillGaps; set => fillGaps = value; }

        bool removeGaps = false;
        public bool RemoveGaps { get => removeGaps; set => removeGaps = value; }

        List<FileInfo> inputFiles = null;
        public List<FileInfo> InputFiles
        {
            get
            {
                // Creates the list on first read, so ParseArguments can add files without a null
                // check.
                if (inputFiles == null)
                    inputFiles = new List<FileInfo>();
                return inputFiles;
            }
            set => inputFiles = value;
        }

        public Tuple<UInt32, UInt32> TakeRange { get; set; } = null;

        public Tuple<UInt32, UInt32> TrimRange { get; set; } = null;

        public bool IsHelp { get; private set; } = false;

        /// <summary>
        /// Returns false only for an empty argument array, which Main takes as the signal to open
        /// the window. A bad hex value or a short range throws instead of returning.
        /// </summary>
        public bool ParseArguments(String[] args)
        {
            if (args.Length == 0)
                return false;

            // Help is still parsed with the other switches, so a malformed switch next to \?
            // throws before the help is printed.
            if (args.Any(i => i.StartsWith(@"\?")))
                IsHelp = true;

            // Every argument that does not start with a backslash is an input file, even a
            // misspelled switch.
            foreach (String file in args.Where(i => !i.StartsWith(@"\")))
                InputFiles.Add(new FileInfo(file));

            // Without an output path there is nothing to write, so the help is shown instead.
            if (args.Any(i => i.StartsWith(@"\o:")))
            {
                outputPath = args.Where(i => i.StartsWith(@"\o:")).First();
                outputPath = outputPath.Substring(@"\o:".Length);
            }
            else
                IsHelp = true;

            if (args.Any(i => i.StartsWith(@"\rt:")))
            {
                // An unknown letter leaves the default S-record type in place.
                switch (args.Where(i => i.StartsWith(@"\rt:")).First().Substring(@"\rt:".Length))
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
                // Parsed as hexadecimal, so \sa:8000 gives 0x8000.
                startAddress = Convert.ToUInt32(args.Where(i => i.StartsWith(@"\sa:")).First().Substring(@"\sa:".Length),16);
            }

            if (args.Any(i => i.StartsWith(@"\take:")))
            {
                // For example, \take:8000,80FF gives the range 0x8000 to 0x80FF. With only one
                // value, range[1] throws.
                String[] range = args.Where(i => i.StartsWith(@"\take:")).First().Substring(@"\take:".Length).Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                TakeRange = new Tuple<uint, uint>( Convert.ToUInt32(range[0],16),Convert.ToUInt32(range[1],16));
            }

            if (args.Any(i => i.StartsWith(@"\trim:")))
            {
                String[] range = args.Where(i => i.StartsWith(@"\trim:")).First().Substring(@"\trim:".Length).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                TrimRange = new Tuple<uint, uint>(Convert.ToUInt32(range[0], 16), Convert.ToUInt32(range[1], 16));
            }

            if (args.Any(i => i.StartsWith(@"\g:")))
            {
                // Reads only the first character after \g:. A bare \g: makes Substring throw.
                switch (args.Where(i => i.StartsWith(@"\g:")).First().Substring(@"\g:".Length, 1))
                {
                    case "f":
                        // Searches the arguments again for the \g:f: prefix, so \g:fx with no
                        // second colon makes First throw. For example, \g:f:FF fills with 255.
                        fillGaps = Convert.ToByte(args.Where(i => i.StartsWith(@"\g:f:")).First().Substring(@"\g:f:".Length), 16);
                        break;
                    case "r":
                        removeGaps = true;
                        break;
                }
            }

            return true;
        }
    }

    static class Program
    {
        const string Usage =
@"Usage: DatasetReadWriteApplication.exe FILE... \o:OUTPUT [switch...]
Merges the input files (.s19/.mot S-record, .hex Intel HEX, .bin binary) in the order given;
a later file's byte wins at an address that an earlier one filled. Values are hexadecimal.
  \o:FILE      the output file; without it this help is shown and nothing is written
  \rt:s|b|h    output format: S-record (the default), binary, Intel HEX
  \sa:ADDR     places the merged data so that its lowest address is ADDR
  \g:f:XX      fills every gap between the lowest and highest address with the byte XX
  \g:r         removes the gaps
  \take:A,B    keeps only the addresses A to B
  \trim:A,B    cuts the addresses A to B out
  \?           shows this help
With no arguments the window opens.";

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the window.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // The exit code is 0 on success and 1 after any exception, whose message goes to
            // standard error.
            try
            {
                CommandLineOptions options = new CommandLineOptions();
                if (!options.ParseArguments(args))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MergeMemoryRecords(true));
                }
                else if (options.IsHelp)
                {
                    Console.WriteLine(Usage);
                }
                else
                {
                    Merge(options);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Merges the input files in order as the window does, then moves, fills or removes
        /// gaps, takes and trims, and writes the output.
        /// </summary>
        static void Merge(CommandLineOptions options)
        {
            // Every later step edits image, and merged_file is what gets saved at the end.
            RecordFile merged_file = new RecordFile(16, options.OutputType);
            MemoryRecord image = merged_file.MemoryRecord;
            foreach (FileInfo fi in options.InputFiles)
            {
                // A missing file stops the whole run before any output file is created.
                if (!fi.Exists)
                { throw new FileNotFoundException("File " + fi.FullName + " not found!"); }
                using (FileStream fileStream = fi.OpenRead())
                {
                    // Only a .bin extension, in any letter case, passes true. Every other
                    // extension passes false.
                    image.MergeMemoryRecords(new RecordFile(fileStream, fi.Extension.ToLower() == ".bin").MemoryRecord);
                }
            }
            // The shift keeps each address's distance from the lowest one. For example, with a
            // lowest address of 0x8000 and \sa:0, address 0x8010 becomes 0x10.
            if (options.StartAddress.HasValue && image.Data.Count > 0)
            {
                uint lowest = image.Data.Min(d => d.Address);
                foreach (HexData d in image.Data)
                {
                    d.Address = d.Address - lowest + options.StartAddress.Value;
                }
            }
            // The fill and gap removal run after the shift, and take and trim filter the resulting
            // addresses. Changing this order changes which addresses the ranges select.
            if (options.FillGaps >= 0)
            {
                image.FillAddressGapsOnData((byte)options.FillGaps);
            }
            if (options.RemoveGaps)
            {
                image.RemoveAddressGapsOnData();
            }
            if (options.TakeRange != null)
            {
                // Both ends are inclusive. The filter tests only each entry's starting Address.
                image.Data = image.Data.Where(d => d.Address >= options.TakeRange.Item1 && d.Address <= options.TakeRange.Item2).ToList();
            }
            if (options.TrimRange != null)
            {
                // Drops entries from A to B inclusive and keeps everything outside that range.
                image.Data = image.Data.Where(d => d.Address < options.TrimRange.Item1 || d.Address > options.TrimRange.Item2).ToList();
            }
            // FileMode.Create overwrites an existing output file.
            using (FileStream fileStream = new FileStream(options.OutputPath, FileMode.Create))
            {
                merged_file.SaveRecord(fileStream);
            }
        }
    }
}
