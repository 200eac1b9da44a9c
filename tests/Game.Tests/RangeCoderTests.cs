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
		public readonly MemoryStream Output = new MemoryStream();
		ulong low;
		uint range = 0xFFFFFFFF;
		byte cache;
		long cacheSize = 1;

		public void ShiftLow()
		{
			if ((uint)low < 0xFF000000 || (uint)(low >> 32) == 1)
			{
				byte temp = cache;
				do { Output.WriteByte((byte)(temp + (low >> 32))); temp = 0xFF; } while (--cacheSize != 0);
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
	}

	[Fact]
	public void SymbolsWrittenByARangeEncoderDecodeBackThroughTheBitTrees()
	{
		Random random = new Random(7);
		Encoder encoder = new Encoder();
		uint[][] probs = { new uint[1 << 6], new uint[1 << 4] };
		Array.Fill(probs[0], 1024u);
		Array.Fill(probs[1], 1024u);
		List<uint> symbols = new List<uint>(), decoded = new List<uint>();
		for (int i = 0; i < 3000; i++)
		{
			// Even places: 6 bits, highest first (Decode); odd places: 4 bits, lowest first (ReverseDecode).
			uint symbol = i % 3 == 0 ? (uint)random.Next(16) : 5u, m = 1;
			int bits = i % 2 == 0 ? 6 : 4;
			symbols.Add(symbol);
			for (int b = 0; b < bits; b++)
			{
				uint bit = (symbol >> (i % 2 == 0 ? bits - 1 - b : b)) & 1;
				encoder.Bit(probs[i % 2], m, bit);
				m = (m << 1) + bit;
			}
		}
		for (int i = 0; i < 5; i++) encoder.ShiftLow();
		byte[] data = encoder.Output.ToArray();

		Decoder decoder = new Decoder();
		decoder.Init(new MemoryStream(data));
		BitTreeDecoder forward = new BitTreeDecoder(6), reverse = new BitTreeDecoder(4);
		forward.Init();
		reverse.Init();
		for (int i = 0; i < symbols.Count; i++)
			decoded.Add(i % 2 == 0 ? forward.Decode(decoder) : reverse.ReverseDecode(decoder));
		Assert.Equal(symbols, decoded);
		Assert.True(data.Length < symbols.Count / 2);
		// A stream cut short ends in the decoder's data error.
		Assert.Throws<DataErrorException>(() => new Decoder().Init(new MemoryStream(data, 0, 3)));
	}
}
