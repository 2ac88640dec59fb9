/*
 * Copies one stream into another in 1024-byte chunks until Read returns 0, then optionally closes
 * either stream.
 */
using System.IO;

namespace JALMENIA.Commons.IO
{
    public static class StreamUtility
    {
        public static void Pipe(Stream input, Stream output, bool closeInput, bool closeOutput)
        {
            var buffer = new byte[1024];
            int bytesRead;

            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }

            // The output is closed before the input. If the copy throws, neither stream is closed
            // here.
            if (closeOutput)
                output.Close();

            if (closeInput)
                input.Close();
        }
    }
}
