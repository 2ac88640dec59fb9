namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Progress reporting for long running work. All members may be called from a worker thread.
    /// </summary>
    public interface IProgressCallback
    {
        /// <summary>
        /// Sets the range and puts the progress back to minimum.
        /// </summary>
        void Begin(int minimum, int maximum);

        void SetText(string text);

        void Increment(int value);

        /// <summary>
        /// The work is done; the progress display closes.
        /// </summary>
        void End();
    }
}
