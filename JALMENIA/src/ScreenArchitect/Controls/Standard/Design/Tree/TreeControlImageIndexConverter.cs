/*
 * Lets the property grid offer a node's image index as a fixed list of icon names, read from the
 * tree model of the Node being edited. Index n stands for the icon at position n − 1, and -2 or
 * any value up to 0 shows as "(none)". TreeControlImageIndexEditor uses GetIcons to draw the
 * matching thumbnail.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    /// <summary>
    /// Offers "(none)" and one value per icon of the node's tree model, shown by the icon's name
    /// (see Node.ImageIndex for the index convention).
    /// </summary>
    public class TreeControlImageIndexConverter : Int32Converter
    {
        private const string None = "(none)";

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive: only the listed values can be chosen.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var icons = GetIcons(context);
            var count = icons == null ? 0 : icons.Images.Count;
            // With three icons the list is {-2, 1, 2, 3}; with no icons or no tree model only -2
            // remains.
            return new StandardValuesCollection(new[] { -2 }.Concat(Enumerable.Range(1, count)).ToArray());
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int)
            {
                var index = (int)value;
                var icons = GetIcons(context);
                if (index <= 0)
                {
                    return None;
                }
                // An index past the last icon, or an icon without a name, falls through to the
                // plain number.
                if (icons != null && index <= icons.Images.Count && !string.IsNullOrEmpty(icons.Images[index - 1].Name))
                {
                    return icons.Images[index - 1].Name;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == None)
            {
                return -2;
            }
            var icons = GetIcons(context);
            if (text != null && icons != null)
            {
                // The first icon with that name wins, so duplicate names all map back to the
                // lowest index.
                var position = icons.Images.FindIndex(entry => entry.Name == text);
                if (position >= 0)
                {
                    return position + 1;
                }
            }
            // Any other text is parsed as a number by Int32Converter.
            return base.ConvertFrom(context, culture, value);
        }

        internal static IconCollection GetIcons(ITypeDescriptorContext context)
        {
            // Null unless the edited instance is a Node that has a tree model.
            var node = context == null ? null : context.Instance as Node;
            return node == null || node.TreeModel == null ? null : node.TreeModel.Icons;
        }
    }
}
