/*
 * A checksum that is fed buffers through Update and read through Value.
 */
namespace JALMENIA.ScreenArchitect.Licensing.Checksum
{
    public interface IChecksum
    {
        long Value { get; }

        void Update(byte[] buffer);
    }
}
