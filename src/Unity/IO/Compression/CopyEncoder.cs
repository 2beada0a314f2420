using System;

namespace Unity.IO.Compression
{
    // these store an uncompressed block
    internal class CopyEncoder
    {
		/// <summary>
		/// DEFLATE stored block: 3 header bits, alignment, then LEN and NLEN, each 16-bit
		/// little-endian.
		/// </summary>
		private const int PaddingSize = 5;
		private const int MaxUncompressedBlockSize = 65536;

		public CopyEncoder()
        {
        }

        /// <summary>
        /// Writes one stored block with as many input bytes as fit; a null input emits an empty
        /// block, which is useful as a final or sync marker.
        /// </summary>
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
			int count = 0;
			if (input != null)
			{
				// Keeps room for the header and the bits still pending, so the block never
				// overruns the buffer.
				count = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);

				// cannot go beyond stored block limit (0xffff). 5 is just because count can't exceed the padding size
				if (count > MaxUncompressedBlockSize - PaddingSize)
					count = MaxUncompressedBlockSize - PaddingSize;
			}

			if (isFinal)
                output.WriteBits(3, 1U); // Final block, stored block type(1)
            else
                output.WriteBits(3, 0U); // Not final block, stored block type(0)

            // Stored block does byte alignment and has a skip count of 4 bytes (len, nlen)

            // flush the bits between padding
            output.FlushBits();

			// The ushort cast is lossless because count is capped at 65531.
			WriteLenNLen((ushort)count, output);


			if (input != null && count > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, count);
                input.ConsumeBytes(count);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            // NLEN is the ones' complement of LEN, e.g. LEN 0x0005 gives NLEN 0xFFFA; decoders
            // reject a block if they do not match.
            ushort nlen = (ushort)~len;
            output.WriteUInt16(nlen);
        }
    }
}
