/*
 * Maps color names to Silverlight Color values. GetColorRef builds a fresh case-insensitive table
 * of named colors, each packed into one 32-bit ARGB code, and GetColor looks a name up in that
 * table and unpacks the code into four bytes. A null or unknown name falls back to opaque black,
 * so a bad name never raises an exception. No state is shared between calls, because each GetColor
 * call builds its own table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace PoshBoard.Silverlight
{
    public class ColorConverter
    {
        /// <summary>
        /// Get standard .NET color key-value collection. It includes Transparent.
        /// </summary>
        public static Dictionary<string, uint> GetColorRef()
        {
            // The comparer makes lookups ignore case, so "aliceblue" and "ALICEBLUE" both find
            // AliceBlue. It also means that two names differing only in case would count as the
            // same key, and Add throws on a duplicate key.
            Dictionary<string, uint> ColorRef = new Dictionary<string, uint>(StringComparer.InvariantCultureIgnoreCase);
            // Each value is laid out as 0xAARRGGBB: alpha in the top byte, followed by red, green
            // and blue. This is the layout that GetColor unpacks with its shifts.
            ColorRef.Add("AliceBlue", 0xfff0f8ff);
            ColorRef.Add("AntiqueWhite", 0xfffaebd7);
            ColorRef.Add("Aqua", 0xff00ffff);
            ColorRef.Add("Aquamarine", 0xff7fffd4);
            ColorRef.Add("Azure", 0xfff0ffff);
            ColorRef.Add("Beige", 0xfff5f5dc);
            ColorRef.Add("Bisque", 0xffffe4c4);
            ColorRef.Add("Black", 0xff000000);
            ColorRef.Add("BlanchedAlmond", 0xffffebcd);
            ColorRef.Add("Blue", 0xff0000ff);
            ColorRef.Add("BlueViolet", 0xff8a2be2);
            ColorRef.Add("Brown", 0xffa52a2a);
            ColorRef.Add("BurlyWood", 0xffdeb887);
            ColorRef.Add("CadetBlue", 0xff5f9ea0);
            ColorRef.Add("Chartreuse", 0xff7fff00);
            ColorRef.Add("Chocolate", 0xffd2691e);
            ColorRef.Add("Coral", 0xffff7f50);
            ColorRef.Add("CornflowerBlue", 0xff6495ed);
            ColorRef.Add("Cornsilk", 0xfffff8dc);
            ColorRef.Add("Crimson", 0xffdc143c);
            // Cyan has the same code as Aqua, and later Magenta matches Fuchsia. Values may
            // repeat; only the keys must be unique.
            ColorRef.Add("Cyan", 0xff00ffff);
            ColorRef.Add("DarkBlue", 0xff00008b);
            ColorRef.Add("DarkCyan", 0xff008b8b);
            ColorRef.Add("DarkGoldenrod", 0xffb8860b);
            ColorRef.Add("DarkGray", 0xffa9a9a9);
            ColorRef.Add("DarkGreen", 0xff006400);
            ColorRef.Add("DarkKhaki", 0xffbdb76b);
            ColorRef.Add("DarkMagenta", 0xff8b008b);
            ColorRef.Add("DarkOliveGreen", 0xff556b2f);
            ColorRef.Add("DarkOrange", 0xffff8c00);
            ColorRef.Add("DarkOrchid", 0xff9932cc);
            ColorRef.Add("DarkRed", 0xff8b0000);
            ColorRef.Add("DarkSalmon", 0xffe9967a);
            ColorRef.Add("DarkSeaGreen", 0xff8fbc8f);
            ColorRef.Add("DarkSlateBlue", 0xff483d8b);
            ColorRef.Add("DarkSlateGray", 0xff2f4f4f);
            ColorRef.Add("DarkTurquoise", 0xff00ced1);
            ColorRef.Add("DarkViolet", 0xff9400d3);
            ColorRef.Add("DeepPink", 0xffff1493);
            ColorRef.Add("DeepSkyBlue", 0xff00bfff);
            ColorRef.Add("DimGray", 0xff696969);
            ColorRef.Add("DodgerBlue", 0xff1e90ff);
            ColorRef.Add("Firebrick", 0xffb22222);
            ColorRef.Add("FloralWhite", 0xfffffaf0);
            ColorRef.Add("ForestGreen", 0xff228b22);
            ColorRef.Add("Fuchsia", 0xffff00ff);
            ColorRef.Add("Gainsboro", 0xffdcdcdc);
            ColorRef.Add("GhostWhite", 0xfff8f8ff);
            ColorRef.Add("Gold", 0xffffd700);
            ColorRef.Add("Goldenrod", 0xffdaa520);
            ColorRef.Add("Gray", 0xff808080);
            ColorRef.Add("Green", 0xff008000);
            ColorRef.Add("GreenYellow", 0xffadff2f);
            ColorRef.Add("Honeydew", 0xfff0fff0);
            ColorRef.Add("HotPink", 0xffff69b4);
            ColorRef.Add("IndianRed", 0xffcd5c5c);
            ColorRef.Add("Indigo", 0xff4b0082);
            ColorRef.Add("Ivory", 0xfffffff0);
            ColorRef.Add("Khaki", 0xfff0e68c);
            ColorRef.Add("Lavender", 0xffe6e6fa);
            ColorRef.Add("LavenderBlush", 0xfffff0f5);
            ColorRef.Add("LawnGreen", 0xff7cfc00);
            ColorRef.Add("LemonChiffon", 0xfffffacd);
            ColorRef.Add("LightBlue", 0xffadd8e6);
            ColorRef.Add("LightCoral", 0xfff08080);
            ColorRef.Add("LightCyan", 0xffe0ffff);
            ColorRef.Add("LightGoldenrodYellow", 0xfffafad2);
            ColorRef.Add("LightGray", 0xffd3d3d3);
            ColorRef.Add("LightGreen", 0xff90ee90);
            ColorRef.Add("LightPink", 0xffffb6c1);
            ColorRef.Add("LightSalmon", 0xffffa07a);
            ColorRef.Add("LightSeaGreen", 0xff20b2aa);
            ColorRef.Add("LightSkyBlue", 0xff87cefa);
            ColorRef.Add("LightSlateGray", 0xff778899);
            ColorRef.Add("LightSteelBlue", 0xffb0c4de);
            ColorRef.Add("LightYellow", 0xffffffe0);
            ColorRef.Add("Lime", 0xff00ff00);
            ColorRef.Add("LimeGreen", 0xff32cd32);
            ColorRef.Add("Linen", 0xfffaf0e6);
            ColorRef.Add("Magenta", 0xffff00ff);
            ColorRef.Add("Maroon", 0xff800000);
            ColorRef.Add("MediumAquamarine", 0xff66cdaa);
            ColorRef.Add("MediumBlue", 0xff0000cd);
            ColorRef.Add("MediumOrchid", 0xffba55d3);
            ColorRef.Add("MediumPurple", 0xff9370db);
            ColorRef.Add("MediumSeaGreen", 0xff3cb371);
            ColorRef.Add("MediumSlateBlue", 0xff7b68ee);
            ColorRef.Add("MediumSpringGreen", 0xff00fa9a);
            ColorRef.Add("MediumTurquoise", 0xff48d1cc);
            ColorRef.Add("MediumVioletRed", 0xffc71585);
            ColorRef.Add("MidnightBlue", 0xff191970);
            ColorRef.Add("MintCream", 0xfff5fffa);
            ColorRef.Add("MistyRose", 0xffffe4e1);
            ColorRef.Add("Moccasin", 0xffffe4b5);
            ColorRef.Add("NavajoWhite", 0xffffdead);
            ColorRef.Add("Navy", 0xff000080);
            ColorRef.Add("OldLace", 0xfffdf5e6);
            ColorRef.Add("Olive", 0xff808000);
            ColorRef.Add("OliveDrab", 0xff6b8e23);
            ColorRef.Add("Orange", 0xffffa500);
            ColorRef.Add("OrangeRed", 0xffff4500);
            ColorRef.Add("Orchid", 0xffda70d6);
            ColorRef.Add("PaleGoldenrod", 0xffeee8aa);
            ColorRef.Add("PaleGreen", 0xff98fb98);
            ColorRef.Add("PaleTurquoise", 0xffafeeee);
            ColorRef.Add("PaleVioletRed", 0xffdb7093);
            ColorRef.Add("PapayaWhip", 0xffffefd5);
            ColorRef.Add("PeachPuff", 0xffffdab9);
            ColorRef.Add("Peru", 0xffcd853f);
            ColorRef.Add("Pink", 0xffffc0cb);
            ColorRef.Add("Plum", 0xffdda0dd);
            ColorRef.Add("PowderBlue", 0xffb0e0e6);
            ColorRef.Add("Purple", 0xff800080);
            ColorRef.Add("Red", 0xffff0000);
            ColorRef.Add("RosyBrown", 0xffbc8f8f);
            ColorRef.Add("RoyalBlue", 0xff4169e1);
            ColorRef.Add("SaddleBrown", 0xff8b4513);
            ColorRef.Add("Salmon", 0xfffa8072);
            ColorRef.Add("SandyBrown", 0xfff4a460);
            ColorRef.Add("SeaGreen", 0xff2e8b57);
            ColorRef.Add("SeaShell", 0xfffff5ee);
            ColorRef.Add("Sienna", 0xffa0522d);
            ColorRef.Add("Silver", 0xffc0c0c0);
            ColorRef.Add("SkyBlue", 0xff87ceeb);
            ColorRef.Add("SlateBlue", 0xff6a5acd);
            ColorRef.Add("SlateGray", 0xff708090);
            ColorRef.Add("Snow", 0xfffffafa);
            ColorRef.Add("SpringGreen", 0xff00ff7f);
            ColorRef.Add("SteelBlue", 0xff4682b4);
            ColorRef.Add("Tan", 0xffd2b48c);
            ColorRef.Add("Teal", 0xff008080);
            ColorRef.Add("Thistle", 0xffd8bfd8);
            ColorRef.Add("Tomato", 0xffff6347);
            // This is the only entry whose alpha byte is zero, so it is fully see-through even
            // though its RGB bytes match White. Code that compares only the RGB part would take it
            // for White.
            ColorRef.Add("Transparent", 0x00ffffff); // This MUST be onsidered in every place!
            ColorRef.Add("Turquoise", 0xff40e0d0);
            ColorRef.Add("Violet", 0xffee82ee);
            ColorRef.Add("Wheat", 0xfff5deb3);
            ColorRef.Add("White", 0xffffffff);
            ColorRef.Add("WhiteSmoke", 0xfff5f5f5);
            ColorRef.Add("Yellow", 0xffffff00);
            ColorRef.Add("YellowGreen", 0xff9acd32);

            // A new dictionary is built and returned on every call, so a caller may change the
            // result without affecting any other caller.
            return ColorRef;
        }

        /// <summary>
        /// Convert color name to Color.  Return Colors.Black if color name is invalid.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static System.Windows.Media.Color GetColor(string color)
        {
            // The whole table is rebuilt on each lookup rather than cached.
            Dictionary<string, uint> ColorRef = GetColorRef();

            uint colorCode;
            // The null test must come first, because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key. An empty or misspelt name just misses the
            // lookup and falls through to the default.
            if (color == null || !ColorRef.TryGetValue(color, out colorCode))
            {
                // Black is also the result for a miss, so a caller cannot tell a failed lookup
                // apart from a real "Black" lookup.
                return Colors.Black;
            }

            // Each shift moves one byte to the bottom, and the byte cast keeps only those low 8
            // bits. For example, CornflowerBlue 0xff6495ed gives A=0xff (255), R=0x64 (100),
            // G=0x95 (149) and B=0xed (237). Transparent 0x00ffffff gives A=0 with R, G and B all
            // 255.
            return System.Windows.Media.Color.FromArgb((byte)(colorCode >> 24), (byte)(colorCode >> 16), (byte)(colorCode >> 8), (byte)colorCode);
        }
    }
}
