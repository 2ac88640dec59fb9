/*
 * A list of image entries whose DeepClone builds a new list holding a deep copy of each entry, in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScreenArchitect.Controls.Standard.Models.Tree
{
    [Serializable]
    public class ImageEntryCollection : List<ImageEntry>
    {

        public ImageEntryCollection DeepClone()
        {
            ImageEntryCollection clone = new ImageEntryCollection();
            clone.AddRange(this.Select(entry => entry.DeepClone()));
            return clone;
        }
    }
}
