/*
 * Turns one "TextBlock" PBElement into a Silverlight TextBlock. It places the block in its grid
 * cell, then reads the text settings from the element's Properties, where each key holds a list
 * whose first entry is the value. Unknown alignment or wrapping words fall back to left-aligned,
 * wrapped text.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// The builder's text block, which RenderElement makes for a "TextBlock" element.
    /// </summary>
    public partial class SilverlightElementBuilder
    {
        /// <summary>
        /// Builds a read-only text from the keys New-PBTextBlock writes: Text, FontSize,
        /// TextAlignment, TextWrapping and, when present, ForeGround. Values starting with "{" are
        /// the hints New-PBElement writes, not settings, and are skipped as CreateTextBox does.
        /// </summary>
        public TextBlock CreateTextBlock(PBElement poshItem)
        {
            TextBlock control = new TextBlock();
            control.Name = poshItem.Name;
            // Column and row are always set; spans are set only when above 1, so a span of 0 or 1
            // keeps the grid's default of one cell.
            control.SetValue(Grid.ColumnProperty, poshItem.Column);
            control.SetValue(Grid.RowProperty, poshItem.Row);
            if (poshItem.ColumnSpan > 1)
                control.SetValue(Grid.ColumnSpanProperty, poshItem.ColumnSpan);
            if (poshItem.RowSpan > 1)
                control.SetValue(Grid.RowSpanProperty, poshItem.RowSpan);
            control.Margin = new Thickness(2);
            // A width or height of 0 or less leaves that size unset, so the block sizes to its
            // text and cell.
            if (poshItem.Width > 0)
                control.Width = poshItem.Width;
            if (poshItem.Height > 0)
                control.Height = poshItem.Height;

            string text = poshItem.Properties["Text"][0] as string;
            int fontSize = (int)poshItem.Properties["FontSize"][0];
            // Lower-casing makes matching ignore case, so "Center" and "CENTER" both pick
            // TextAlignment.Center.
            string align = ((string)poshItem.Properties["TextAlignment"][0]).ToLower();
            string wrap = ((string)poshItem.Properties["TextWrapping"][0]).ToLower();

            if (!text.StartsWith("{"))
                control.Text = text;
            // A font size of 0 means none was chosen, and the block gets 14.
            control.FontSize = fontSize != 0 ? fontSize : 14;

            switch (align)
            {
                case "center":
                    control.TextAlignment = TextAlignment.Center;
                    break;
                case "right":
                    control.TextAlignment = TextAlignment.Right;
                    break;
                // Any other word, including "left" and the empty string, aligns left.
                default:
                    control.TextAlignment = TextAlignment.Left;
                    break;
            }
            // Only "nowrap" turns wrapping off; every other value wraps.
            control.TextWrapping = wrap == "nowrap" ? TextWrapping.NoWrap : TextWrapping.Wrap;

            List<object> foreground;
            // ForeGround may be absent, so it is looked up with TryGetValue; without it, or with a
            // "{" hint, the block keeps its default foreground.
            if (poshItem.Properties.TryGetValue("ForeGround", out foreground) && !((string)foreground[0]).StartsWith("{"))
                control.Foreground = new SolidColorBrush(ColorConverter.GetColor((string)foreground[0]));

            return control;
        }
    }
}
