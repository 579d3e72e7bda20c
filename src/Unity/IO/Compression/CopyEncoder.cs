/*
 * Writes deflate stored blocks, which carry input bytes uncompressed. GetBlock writes the 3-bit
 * block header, pads to a byte boundary, and writes the length and its complement. It then copies
 * that many bytes and consumes them from the input, so repeated calls drain the input one block at
 * a time.
 */
using System;

namespace Unity.IO.Compression
{
    internal class CopyEncoder
    {
        private const int PaddingSize = 5;
        private const int MaxUncompressedBlockSize = 65536;

        public CopyEncoder()
        {
        }

        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            // check if we can fit into output buffer
            // at least 5 bits for padding
            int count = 0;
            if (input != null)
            {
                // Example: 100000 pending bytes, 70000 free bytes and 2 buffered bits give 69993,
                // and the cap then cuts it to 65531. A null input yields an empty block.
                count = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
                if (count > (MaxUncompressedBlockSize - PaddingSize))
                    count = (MaxUncompressedBlockSize - PaddingSize);
            }

            //Block Id (=1 if final block) + value of padding bits + len + ~len
            if (isFinal)
                output.WriteBits(3, 1u);
            else
                output.WriteBits(3, 0u);
            output.FlushBits();
            WriteLenNLen((UInt16)count, output);
            if (input != null && count > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, count);
                input.ConsumeBytes(count);
            }
        }

        private void WriteLenNLen(UInt16 len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            UInt16 notLen = (UInt16)~len;
            output.WriteUInt16(notLen);
        }
    }
}
