/*
 * Process-wide settable limits on buffered samples, with a smaller one for text.
 */
namespace qualelia.HD.Client.Interfaces
{
    public static class HdBufferOptions
    {
        public static int MaxBufferSamples = 1000000;
        public static int MaxBufferTextSamples = 1000;
    }
}
