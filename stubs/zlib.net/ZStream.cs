// Stand-in for the zlib.net package (namespace ComponentAce.Compression.Libs.zlib),
// which NuGet does not serve here. It holds only the members that Moonshell2Skin
// calls, and hands raw deflate data (window bits -15) on to
// System.IO.Compression.DeflateStream.
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    /// <summary>
    /// Flush and level values.
    /// </summary>
    public static class zlibConst
    {
        public const int Z_BEST_SPEED = 1;
        public const int Z_SYNC_FLUSH = 2;
        public const int Z_FULL_FLUSH = 3;
    }

    /// <summary>
    /// Inflate state of a stream.
    /// </summary>
    public class Inflate
    {
    }

    /// <summary>
    /// Deflate state of a stream.
    /// </summary>
    public class Deflate
    {
    }

    /// <summary>
    /// A raw deflate stream: reads avail_in bytes of next_in from next_in_index and
    /// writes at most avail_out bytes to next_out from next_out_index.
    /// </summary>
    public class ZStream
    {
        public byte[] next_in, next_out;
        public int next_in_index, next_out_index, avail_in, avail_out;
        public Inflate istate;
        public Deflate dstate;
        private CompressionLevel Level;

        /// <summary>
        /// Starts inflating raw deflate data.
        /// </summary>
        public void inflateInit(int Bits)
        {
        }

        /// <summary>
        /// Starts deflating into raw deflate data.
        /// </summary>
        public void deflateInit(int Level, int Bits)
        {
            this.Level = (Level == zlibConst.Z_BEST_SPEED) ? CompressionLevel.Fastest : CompressionLevel.Optimal;
        }

        /// <summary>
        /// Inflates the whole input into the output.
        /// </summary>
        public void inflate(int Flush)
        {
            using (DeflateStream Stream = new DeflateStream(new MemoryStream(next_in, next_in_index, avail_in), CompressionMode.Decompress))
            {
                int Read;
                while (avail_out > 0 && (Read = Stream.Read(next_out, next_out_index, avail_out)) > 0)
                {
                    next_out_index += Read;
                    avail_out -= Read;
                }
            }
            next_in_index += avail_in;
            avail_in = 0;
        }

        /// <summary>
        /// Deflates the whole input into the output.
        /// </summary>
        public void deflate(int Flush)
        {
            MemoryStream Output = new MemoryStream();
            using (DeflateStream Stream = new DeflateStream(Output, Level, true))
            {
                Stream.Write(next_in, next_in_index, avail_in);
            }
            next_in_index += avail_in;
            avail_in = 0;
            Array.Copy(Output.ToArray(), 0, next_out, next_out_index, Output.Length);
            next_out_index += (int)Output.Length;
            avail_out -= (int)Output.Length;
        }
    }
}
