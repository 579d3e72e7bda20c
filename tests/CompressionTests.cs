/*
 * Checks the stored-block side of the deflate encoder: blocks are written with CopyEncoder into an
 * OutputBuffer, and Inflate reads them back with the framework's DeflateStream, so each case is
 * judged by a standard decoder as well as by expected bytes or block counts.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Unity.IO.Compression;
using Xunit;

public class CompressionTests
{
    /// <summary>Encodes data as stored blocks into a room of the given size a block, the last block final.</summary>
    static (byte[] bytes, int blocks) Store(byte[] data, int room)
    {
        DeflateInput input = new DeflateInput { Buffer = data, Count = data.Length };
        OutputBuffer output = new OutputBuffer();
        MemoryStream stream = new MemoryStream();
        byte[] buffer = new byte[room];
        int blocks = 0;
        do
        {
            output.UpdateBuffer(buffer);
            // The block is marked last once what remains fits in the room beside the five bytes
            // the test keeps for a header; input.Count is what GetBlock left for the next pass.
            new CopyEncoder().GetBlock(input, output, input.Count <= room - 5);
            stream.Write(buffer, 0, output.BytesWritten);
            blocks++;
        } while (input.Count > 0);
        return (stream.ToArray(), blocks);
    }

    static byte[] Inflate(byte[] deflated)
    {
        MemoryStream result = new MemoryStream();
        new DeflateStream(new MemoryStream(deflated), CompressionMode.Decompress).CopyTo(result);
        return result.ToArray();
    }

    [Fact]
    public void FinalStoredBlockReadsBack()
    {
        (byte[] bytes, int blocks) = Store(new byte[] { 104, 105, 33, 0, 255 }, 64);
        Assert.Equal(new byte[] { 1, 5, 0, 0xFA, 0xFF, 104, 105, 33, 0, 255 }, bytes);
        Assert.Equal(new byte[] { 104, 105, 33, 0, 255 }, Inflate(bytes));
    }

    [Fact]
    public void NonFinalBlockThenEmptyFinalBlockReadsBack()
    {
        byte[] data = { 1, 2, 3 };
        OutputBuffer output = new OutputBuffer();
        byte[] buffer = new byte[32];
        output.UpdateBuffer(buffer);
        new CopyEncoder().GetBlock(new DeflateInput { Buffer = data, Count = 3 }, output, false);
        // A null input with the last flag adds an empty final block; the first byte being 0 shows
        // the first block went out without the final bit.
        new CopyEncoder().GetBlock(null, output, true);
        byte[] bytes = buffer.Take(output.BytesWritten).ToArray();
        Assert.Equal(0, bytes[0]);
        Assert.Equal(data, Inflate(bytes));
    }

    [Fact]
    public void InputPastABlockOrPastTheRoomTakesMoreBlocks()
    {
        byte[] large = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
        (byte[] bytes, int blocks) = Store(large, 70000);
        Assert.Equal(2, blocks);
        Assert.Equal(65531, bytes[1] | bytes[2] << 8);
        Assert.Equal(large, Inflate(bytes));

        (bytes, blocks) = Store(large.Take(300).ToArray(), 100);
        // With a room of 100 each block carries 95 bytes: 95, 95 and 95, then the last 15, which
        // fits, so it is final, making four blocks.
        Assert.Equal(4, blocks);
        Assert.Equal(95, bytes[1]);
        Assert.Equal(large.Take(300), Inflate(bytes));
    }
}
