/*
 * Decodes multi-bit symbols from a range decoder, using one adaptive bit model for each node of a
 * binary tree with NumBitLevels levels. Decode reads the most significant bit first and
 * ReverseDecode the least significant bit first. The static form does the same over a shared model
 * array, offset by startIndex.
 */
namespace SevenZip.Compression.RangeCoder
{
    struct BitTreeDecoder
    {
        BitDecoder[] Models;
        int NumBitLevels;

        public BitTreeDecoder(int numBitLevels)
        {
            NumBitLevels = numBitLevels;
            Models = new BitDecoder[1 << numBitLevels];
        }
        
        public void Init()
        {
            // Model 0 is never read, because the node index starts at 1.
            for (uint i = 1; i < (1 << NumBitLevels); i++)
                Models[i].Init();
        }
        
        public uint Decode(Decoder rangeDecoder)
        {
            uint m = 1;
            for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
                m = (m << 1) + Models[m].Decode(rangeDecoder);
            // m starts at 1 and gains one bit per level, so after n levels it lies between 2^n and
            // 2^(n+1) - 1. For example, with 3 levels and bits 1, 0, 1, m ends as 13, and 13 - 8 =
            // 5.
            return m - ((uint)1 << NumBitLevels);
        }

        public uint ReverseDecode(Decoder rangeDecoder)
        {
            uint m = 1;
            uint symbol = 0;
            for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
            {
                uint bit = Models[m].Decode(rangeDecoder);
                m <<= 1;
                m += bit;
                symbol |= (bit << bitIndex);
            }
            return symbol;
        }

        public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
                Decoder rangeDecoder, int NumBitLevels)
        {
            uint m = 1;
            uint symbol = 0;
            for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
            {
                uint bit = Models[startIndex + m].Decode(rangeDecoder);
                m <<= 1;
                m += bit;
                symbol |= (bit << bitIndex);
            }
            return symbol;
        }
    }
}
