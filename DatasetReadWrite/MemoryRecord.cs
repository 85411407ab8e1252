using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DatasetReadWrite.Dataset
{
    /// <summary>
    /// A memory image: bytes at their addresses. Saved as it is, it is a raw binary image.
    /// </summary>
    public class MemoryRecord
    {
        public List<HexData> Data { get; set; } = new List<HexData>();

        /// <summary>
        /// True when the image holds lines beside its data (head, symbol, termination or
        /// start-address lines) that can be written with it.
        /// </summary>
        public bool HaveSpecialLines { get; set; }

        /// <summary>
        /// Copies the other image's bytes in. A byte of the other image at an address already
        /// present replaces the one there, and then true is returned.
        /// </summary>
        public bool MergeMemoryRecords(MemoryRecord other)
        {
            bool overwritten = false;
            Dictionary<uint, HexData> byAddress = new Dictionary<uint, HexData>();
            foreach (HexData d in Data)
            {
                byAddress[d.Address] = d;
            }
            foreach (HexData d in other.Data)
            {
                if (byAddress.TryGetValue(d.Address, out HexData present))
                {
                    present.Value = d.Value;
                    overwritten = true;
                }
                else
                {
                    byAddress[d.Address] = new HexData(d.Address, d.Value);
                }
            }
            Data = byAddress.Values.OrderBy(d => d.Address).ToList();
            return overwritten;
        }

        /// <summary>
        /// Every missing address between the lowest and the highest gets the fill byte.
        /// </summary>
        public void FillAddressGapsOnData(byte fill)
        {
            List<HexData> filled = new List<HexData>();
            foreach (HexData d in Data.OrderBy(d => d.Address))
            {
                if (filled.Count > 0 && d.Address > filled[filled.Count - 1].Address)
                {
                    for (uint address = filled[filled.Count - 1].Address + 1; address < d.Address; address++)
                    {
                        filled.Add(new HexData(address, fill));
                    }
                }
                filled.Add(d);
            }
            Data = filled;
        }

        /// <summary>
        /// The bytes, in address order, run without holes from the lowest address.
        /// </summary>
        public void RemoveAddressGapsOnData()
        {
            Data = Data.OrderBy(d => d.Address).ToList();
            uint address = Data.Count > 0 ? Data[0].Address : 0;
            foreach (HexData d in Data)
            {
                d.Address = address++;
            }
        }

        /// <summary>
        /// Writes the bytes in address order.
        /// </summary>
        internal virtual void SaveData(Stream stream, int bytesPerLine)
        {
            foreach (HexData d in Data.OrderBy(d => d.Address))
            {
                stream.WriteByte(d.Value);
            }
        }

        /// <summary>
        /// The data in address order, cut into runs of consecutive addresses of at most
        /// bytesPerLine bytes, none crossing a 64 KiB boundary: one run a written line.
        /// </summary>
        internal IEnumerable<List<HexData>> DataLines(int bytesPerLine)
        {
            List<HexData> run = new List<HexData>();
            foreach (HexData d in Data.OrderBy(d => d.Address))
            {
                if (run.Count > 0 && (run.Count == bytesPerLine || d.Address != run[run.Count - 1].Address + 1 || (d.Address & 0xFFFF) == 0))
                {
                    yield return run;
                    run = new List<HexData>();
                }
                run.Add(d);
            }
            if (run.Count > 0)
            {
                yield return run;
            }
        }
    }
}
