using System;
using System.Collections.Generic;
using System.IO;
using SevenZip;
using SevenZip.Compression.RangeCoder;
using Xunit;

/// <summary>
/// The range decoder (Decoder, BitDecoder, BitTreeDecoder) reading what a plain range encoder wrote.
/// </summary>
public class RangeCoderTests
{
	// The encoding side of the same arithmetic: 11-bit probabilities moved by 1/32, a carry kept in the cache byte.
	class Encoder
	{
		readonly MemoryStream s = new MemoryStream();
		ulong low;
		uint range = 0xFFFFFFFF;
		byte cache;
		long cacheSize = 1;

		void ShiftLow()
		{
			if ((uint)low < 0xFF000000 || (uint)(low >> 32) == 1)
			{
				byte temp = cache;
				do { s.WriteByte((byte)(temp + (low >> 32))); temp = 0xFF; } while (--cacheSize != 0);
				cache = (byte)((uint)low >> 24);
			}
			cacheSize++;
			low = (uint)low << 8;
		}

		public void Bit(uint[] probs, uint m, uint bit)
		{
			uint bound = (range >> 11) * probs[m];
			if (bit == 0) { range = bound; probs[m] += (2048 - probs[m]) >> 5; }
			else { low += bound; range -= bound; probs[m] -= probs[m] >> 5; }
			while (range < (1u << 24)) { range <<= 8; ShiftLow(); }
		}

		public byte[] Finish() { for (int i = 0; i < 5; i++) ShiftLow(); return s.ToArray(); }
	}

	[Fact]
	public void SymbolsWrittenByARangeEncoderDecodeBackThroughTheBitTrees()
	{
		Random random = new Random(7);
		List<uint> symbols = new List<uint>();
		for (int i = 0; i < 3000; i++) symbols.Add(i % 3 == 0 ? (uint)random.Next(16) : 5u);
		Encoder encoder = new Encoder();
		uint[] forward = new uint[1 << 6], reverse = new uint[1 << 4];
		Array.Fill(forward, 1024u);
		Array.Fill(reverse, 1024u);
		for (int i = 0; i < symbols.Count; i++)
		{
			uint m = 1, bit;
			for (int b = 0; b < (i % 2 == 0 ? 6 : 4); b++)
			{
				bit = i % 2 == 0 ? (symbols[i] >> (5 - b)) & 1 : (symbols[i] >> b) & 1;
				encoder.Bit(i % 2 == 0 ? forward : reverse, m, bit);
				m = (m << 1) + bit;
			}
		}
		byte[] data = encoder.Finish();
		Assert.True(data.Length < symbols.Count);

		Decoder decoder = new Decoder();
		decoder.Init(new MemoryStream(data));
		BitTreeDecoder forwardTree = new BitTreeDecoder(6), reverseTree = new BitTreeDecoder(4);
		forwardTree.Init();
		reverseTree.Init();
		List<uint> decoded = new List<uint>();
		for (int i = 0; i < symbols.Count; i++)
			decoded.Add(i % 2 == 0 ? forwardTree.Decode(decoder) : reverseTree.ReverseDecode(decoder));
		Assert.Equal(symbols, decoded);

		// A stream cut short ends in the decoder's data error.
		Assert.Throws<DataErrorException>(() => new Decoder().Init(new MemoryStream(data, 0, 3)));
	}
}
