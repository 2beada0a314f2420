using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly runs its tests one at a time: the game tests share static state and the console.
/// </summary>
public class CopyEncoderTests
{
    static byte[] Inflate(byte[] stream, int length)
    {
        using var inflater = new DeflateStream(new MemoryStream(stream, 0, length), CompressionMode.Decompress);
        var decoded = new MemoryStream();
        inflater.CopyTo(decoded);
        return decoded.ToArray();
    }

    [Fact]
    public void FinalBlockDecodesToItsBytes()
    {
        byte[] data = { 10, 20, 30, 40, 50 }, stream = new byte[64];
        var output = new OutputBuffer(stream);
        new CopyEncoder().GetBlock(new DeflateInput { Buffer = data, Count = 5 }, output, true);

        // A stored block: header byte 1 (final, no compression), length 5 as 05 00, its complement
        // as FA FF, then the five bytes as they are.
        Assert.Equal(new byte[] { 1, 5, 0, 0xFA, 0xFF, 10, 20, 30, 40, 50 }, stream.Take(output.BytesWritten));
        Assert.Equal(data, Inflate(stream, output.BytesWritten));
    }

    [Fact]
    public void LongInputSplitsIntoBlocksAndAnEmptyBlockEndsAStream()
    {
        byte[] data = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray(), stream = new byte[80000];
        var input = new DeflateInput { Buffer = data, Count = data.Length };
        var output = new OutputBuffer(stream);
        var encoder = new CopyEncoder();

        encoder.GetBlock(input, output, false);
        // The first block carries 65531 bytes, which with its 5-byte header makes 65536 bytes
        // written.
        Assert.Equal(65531, input.StartIndex);
        Assert.Equal(70000 - 65531, input.Count);
        Assert.Equal(5 + 65531, output.BytesWritten);
        encoder.GetBlock(input, output, true);
        Assert.Equal(0, input.Count);
        Assert.Equal(data, Inflate(stream, output.BytesWritten));

        output = new OutputBuffer(stream);
        encoder.GetBlock(new DeflateInput { Buffer = data, Count = 3 }, output, false);
        // A null input with final set writes an empty final block, which ends the stream after the
        // three bytes.
        encoder.GetBlock(null, output, true);
        Assert.Equal(data.Take(3), Inflate(stream, output.BytesWritten));
    }
}
