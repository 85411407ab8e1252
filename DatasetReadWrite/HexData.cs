namespace DatasetReadWrite
{
    /// <summary>
    /// One byte of a memory image at its address.
    /// </summary>
    public class HexData
    {
        public uint Address { get; set; }
        public byte Value { get; set; }

        public HexData(uint address, byte value)
        {
            Address = address;
            Value = value;
        }
    }
}
