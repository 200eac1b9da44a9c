namespace SevenZip.Compression.RangeCoder
{
    /// <summary>
    /// Range decoder: keeps the current interval (Range) and the coded value inside it (Code),
    /// reading a new byte from the stream whenever the interval gets narrower than 2^24.
    /// </summary>
    class Decoder
    {
        public const uint kTopValue = (1 << 24);
        public uint Range;
        public uint Code;
        public System.IO.Stream Stream;

        public void Init(System.IO.Stream stream)
        {
            Stream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            // The first of the five bytes is always zero in a valid stream; it only fills Code.
            for (int i = 0; i < 5; i++)
                Code = (Code << 8) | ReadByte();
        }

        public uint ReadByte()
        {
            int b = Stream.ReadByte();
            if (b < 0)
                throw new DataErrorException();
            return (uint)b;
        }

        public void Normalize()
        {
            while (Range < kTopValue)
            {
                Code = (Code << 8) | ReadByte();
                Range <<= 8;
            }
        }
    }
}
