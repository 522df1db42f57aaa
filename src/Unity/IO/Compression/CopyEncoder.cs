using System;
using System.Diagnostics.Contracts;

namespace Unity.IO.Compression {
    internal class CopyEncoder {   
        /// <summary>
        /// Stores a stored/copy mode block.  If input is null or empty and isFinal is true,
        /// this still emits a block to the output.
        /// </summary>
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal) {
            int bytesToCopy = 0;

            if (input != null) {
                // Bounded by output space after the padding reserve and by input size; when input
                // is null, 0 bytes are copied but a header is still written.
                bytesToCopy = Math.Min(input.Count, output.FreeBytes - CopyEncoder.PaddingSize - output.BitsInBuffer);
                // The cap of 65536 - 5 = 65531 keeps the length within the 16-bit LEN field.
                if (bytesToCopy > CopyEncoder.MaxUncompressedBlockSize - CopyEncoder.PaddingSize) {
                    bytesToCopy = CopyEncoder.MaxUncompressedBlockSize - CopyEncoder.PaddingSize;
                }
            }

            //
            // write bfinal and type bits 
            //                            
            if (isFinal) {
                output.WriteBits(3, 0x01);    // write 001 to the first three bits of a byte - "final" flag and type 00 
            } else {
                output.WriteBits(3, 0x00);    // write 000 to the first three bits of a byte - "non-final" flag and type 00
            }

            // Stored blocks must start byte-aligned after the 3 header bits, so the partial byte
            // is flushed before LEN.
            output.FlushBits();


            //
            // Store Length and complement 2 bytes
            //
            WriteLenNLen((ushort)bytesToCopy, output);

            //
            // Store the uncompressed data into the output buffer
            //
            if (input != null && bytesToCopy > 0) {
                output.WriteBytes(input.Buffer, input.StartIndex, bytesToCopy);
                input.ConsumeBytes(bytesToCopy);
            }
        }


        /// <summary>
        /// DEFLATE stored blocks carry LEN followed by its one's complement NLEN, so for 5 (0x0005)
        /// NLEN is 0xFFFA.
        /// </summary>
        private void WriteLenNLen(ushort len, OutputBuffer output) {
            //
            // Write len to the output stream
            //
            output.WriteUInt16(len);
            //
            // Write the complement of len to the output stream
            //
            ushort complement = (ushort)~len;            
            output.WriteUInt16(complement);
        }


        private const int PaddingSize = 5; // number of bytes to reserve for each DEFLATE block (currently only required for stored blocks)
        private const int MaxUncompressedBlockSize = 65536;
    }
}
