using System;

namespace Unity.IO.Compression
{
    // writes bytes and DEFLATE bit fields into a caller's array
    internal class OutputBuffer
    {
        private readonly byte[] byteBuffer;
        private int pos;
        private uint bitBuf;   // queued bits, the first one lowest
        private int bitCount;

        public OutputBuffer(byte[] output)
        {
            byteBuffer = output;
        }

        public int BytesWritten => pos;

        public int FreeBytes => byteBuffer.Length - pos;

        /// <summary>
        /// The bytes the queued bits will take once flushed.
        /// </summary>
        public int BitsInBuffer => (bitCount + 7) / 8;

        /// <summary>
        /// Queues the n low bits, least significant first, and writes each byte that fills.
        /// </summary>
        public void WriteBits(int n, uint bits)
        {
            bitBuf |= (bits & ((1U << n) - 1)) << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        /// <summary>
        /// Writes the queued bits out, the last byte padded with zeros.
        /// </summary>
        public void FlushBits()
        {
            if (bitCount > 0)
                byteBuffer[pos++] = (byte)bitBuf;
            bitBuf = 0;
            bitCount = 0;
        }

        public void WriteUInt16(ushort value)
        {
            byteBuffer[pos++] = (byte)value;
            byteBuffer[pos++] = (byte)(value >> 8);
        }

        public void WriteBytes(byte[] array, int offset, int count)
        {
            Array.Copy(array, offset, byteBuffer, pos, count);
            pos += count;
        }
    }
}
