/*
 * Checks that the copy encoder writes uncompressed (stored) deflate blocks that the framework's
 * DeflateStream decodes back to the input. Each case builds a DeflateInput over a byte array and
 * an OutputBuffer over a fixed array, calls GetBlock, and then checks the bytes written, how far
 * the input advanced, or the result of decompressing.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using Xunit;

public class CopyEncoderTests
{
    static DeflateInput Input(params byte[] bytes) => new DeflateInput { Buffer = bytes, Count = bytes.Length };

    static byte[] Inflate(byte[] buffer, OutputBuffer output)
    {
        // Only the first BytesWritten bytes are decompressed, so the unused tail of the 64-byte
        // array never reaches the inflater.
        using var inflater = new DeflateStream(new MemoryStream(buffer, 0, output.BytesWritten), CompressionMode.Decompress);
        var result = new MemoryStream();
        inflater.CopyTo(result);
        return result.ToArray();
    }

    [Fact]
    public void StoredBlocksDecodeToTheirInput()
    {
        var encoder = new CopyEncoder();
        var buffer = new byte[64];
        var output = new OutputBuffer(buffer);
        encoder.GetBlock(Input(1, 2, 3), output, true);
        // The first byte 0x01 marks a final stored block. Then come the length 3 as a
        // little-endian 16-bit value, its one's complement 0xFFFC, and the raw data.
        Assert.Equal(new byte[] { 0x01, 3, 0, 0xFC, 0xFF, 1, 2, 3 }, buffer.Take(output.BytesWritten));
        Assert.Equal(new byte[] { 1, 2, 3 }, Inflate(buffer, output));

        output = new OutputBuffer(buffer);
        // A non-final block followed by a final one decodes as one stream, so the output is 1..5.
        encoder.GetBlock(Input(1, 2, 3), output, false);
        encoder.GetBlock(Input(4, 5), output, true);
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, Inflate(buffer, output));

        output = new OutputBuffer(buffer);
        // With null input and the final flag, only the 5-byte header of an empty final block is
        // written.
        encoder.GetBlock(null, output, true);
        Assert.Equal(5, output.BytesWritten);
        Assert.Empty(Inflate(buffer, output));
    }

    [Fact]
    public void ACopyIsCutAtTheBlockLimitAndAtTheRoomLeft()
    {
        var input = new DeflateInput { Buffer = Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray(), Count = 70000 };
        var buffer = new byte[80000];
        var output = new OutputBuffer(buffer);
        new CopyEncoder().GetBlock(input, output, true);
        // The 70000 bytes fit in the output, but the test expects the block to stop at 65531, with
        // the remaining 4469 bytes left in the input.
        Assert.Equal((65531, 70000 - 65531), (input.StartIndex, input.Count));
        Assert.Equal(input.Buffer.Take(65531), Inflate(buffer, output));

        input = Input(new byte[100]);
        output = new OutputBuffer(new byte[20]);
        new CopyEncoder().GetBlock(input, output, true);
        // The 20-byte output minus the 5-byte header leaves room for 15 data bytes. The input
        // therefore advances to 15 with 85 left, and no free bytes remain.
        Assert.Equal((15, 85, 0), (input.StartIndex, input.Count, output.FreeBytes));
    }
}
