/*
 * A log4net pattern converter that writes the path of the special folder named by its option,
 * which is parsed ignoring case, for example "localapplicationdata".
 */
using System;
using System.IO;
using log4net.Util;

namespace ScreenArchitect.Logging
{
    public class SpecialFolderPatternConverter : PatternConverter
    {
        protected override void Convert(TextWriter writer, object state)
        {
            var specialEnum = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), Option, true);
            writer.Write(Environment.GetFolderPath(specialEnum));
        }
    }
}
