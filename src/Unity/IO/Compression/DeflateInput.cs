namespace Unity.IO.Compression
{
    // the bytes still to encode
    internal class DeflateInput
    {
        public byte[] Buffer { get; set; }
        public int StartIndex { get; set; }
        public int Count { get; set; }

        public void ConsumeBytes(int n)
        {
            // StartIndex + Count stays fixed: the window's end never moves here.
            StartIndex += n;
            Count -= n;
        }
    }
}
