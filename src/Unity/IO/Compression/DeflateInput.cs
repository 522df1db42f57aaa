/*
 * Tracks unread input as Buffer from StartIndex for Count bytes; ConsumeBytes advances that
 * window.
 */
namespace Unity.IO.Compression {
    internal class DeflateInput {
        public byte[] Buffer;
        public int StartIndex;
        public int Count;

        public void ConsumeBytes(int n) {
            StartIndex += n;
            Count -= n;
        }
    }
}
