/*
 * Builds name/value lists of font styles, WPF named colors and font weights, and parses strings
 * back into FontStyle, Color and FontWeight values, falling back to a fixed default when parsing
 * fails. The colors and weights come from reflection over Colors and FontWeights, so their names
 * are the property names. The three style names come from VO.AB and are the same strings
 * ParseFontStyle compares against, so they parse back to the right style. The String2 and ToColor
 * methods only forward to the parsers. The only shared state is the weight lookup, which
 * ParseFontWeight builds on its first call with a non-null value.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Media;

    internal static class FontSettings
    {
        /// <summary>
        /// Maps a weight name to the case index used in ParseFontWeight; it stays null until the
        /// first non-null ParseFontWeight call and is reused after that.
        /// </summary>
        private static Dictionary<string, int> fontWeightLookup;

        /// <summary>
        /// Each call returns a new list of three pairs, in the order Normal, Italic, Oblique by
        /// value.
        /// </summary>
        internal static List<KeyValuePair<string, FontStyle>> GetFontStyles()
        {
            List<KeyValuePair<string, FontStyle>> items = new List<KeyValuePair<string, FontStyle>>();
            items.Add(new KeyValuePair<string, FontStyle>(VO.AB(0x2d6), FontStyles.Normal));
            items.Add(new KeyValuePair<string, FontStyle>(VO.AB(0x2e3), FontStyles.Italic));
            items.Add(new KeyValuePair<string, FontStyle>(VO.AB(0x2f0), FontStyles.Oblique));
            return items;
        }

        /// <summary>
        /// Each key is the Colors property name, such as "Red", and each value comes from calling
        /// that static getter with no instance. The list follows whatever order GetProperties
        /// returns.
        /// </summary>
        internal static List<KeyValuePair<string, Color>> GetColors()
        {
            List<KeyValuePair<string, Color>> items = new List<KeyValuePair<string, Color>>();
            Type type = typeof(Colors);
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty);
            foreach (PropertyInfo info in properties)
            {
                items.Add(new KeyValuePair<string, Color>(info.Name, (Color) info.GetValue(null, null)));
            }
            return items;
        }

        /// <summary>
        /// FontWeights has aliases, so different names can share one weight, for example Normal and
        /// Regular both have weight 400.
        /// </summary>
        internal static List<KeyValuePair<string, FontWeight>> GetFontWeights()
        {
            List<KeyValuePair<string, FontWeight>> items = new List<KeyValuePair<string, FontWeight>>();
            Type type = typeof(FontWeights);
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty);
            foreach (PropertyInfo info in properties)
            {
                items.Add(new KeyValuePair<string, FontWeight>(info.Name, (FontWeight) info.GetValue(null, null)));
            }
            return items;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive; a null or unmatched value returns Normal.
        /// </summary>
        internal static FontStyle ParseFontStyle(string value)
        {
            FontStyle normal = FontStyles.Normal;
            if (value != null)
            {
                if (value == VO.AB(0x2e3))
                {
                    normal = FontStyles.Italic;
                }
                else if (value == VO.AB(0x2d6))
                {
                    normal = FontStyles.Normal;
                }
                else if (value == VO.AB(0x2f0))
                {
                    normal = FontStyles.Oblique;
                }
            }
            return normal;
        }

        // the names the singer text dialog (SingerSetupWindow) uses
        internal static Color String2Color(string value) { return ParseColor(value); }

        internal static FontWeight String2FontWeight(string value) { return ParseFontWeight(value); }

        internal static FontStyle String2FontStyle(string value) { return ParseFontStyle(value); }

        // the name the catalogue window (its ColorHelper) uses
        internal static Color ToColor(string value) { return ParseColor(value); }

        /// <summary>
        /// ColorConverter accepts named colors and hex forms, so "#FF0000" gives red. Any exception
        /// it throws, for example on an unknown name, is swallowed and Yellow is returned.
        /// </summary>
        internal static Color ParseColor(string value)
        {
            Color yellow = Colors.Yellow;
            try
            {
                object obj2 = ColorConverter.ConvertFromString(value);
                if (obj2 != null)
                {
                    yellow = (Color) obj2;
                }
            }
            catch (Exception)
            {
            }
            return yellow;
        }

        /// <summary>
        /// Matching uses the dictionary's default case-sensitive comparer, so "bold" misses and
        /// falls back to Bold, while "SemiBold" maps to 11 and returns FontWeights.SemiBold.
        /// </summary>
        internal static FontWeight ParseFontWeight(string value)
        {
            FontWeight bold = FontWeights.Bold;
            try
            {
                string key;
                if ((key = value) != null)
                {
                    Dictionary<string, int> dictionary;
                    int num;
                    if (fontWeightLookup == null)
                    {
                        // The capacity equals the sixteen entries added below, and each number
                        // must equal the case in the switch that returns that weight.
                        dictionary = new Dictionary<string, int>(16);
                        dictionary.Add("Black", 0);
                        dictionary.Add("Bold", 1);
                        dictionary.Add("DemiBold", 2);
                        dictionary.Add("ExtraBlack", 3);
                        dictionary.Add("ExtraBold", 4);
                        dictionary.Add("ExtraLight", 5);
                        dictionary.Add("Heavy", 6);
                        dictionary.Add("Light", 7);
                        dictionary.Add("Medium", 8);
                        dictionary.Add(VO.AB(0x2d6), 9);
                        dictionary.Add("Regular", 10);
                        dictionary.Add("SemiBold", 11);
                        dictionary.Add("Thin", 12);
                        dictionary.Add("UltraBlack", 13);
                        dictionary.Add("UltraBold", 14);
                        dictionary.Add("UltraLight", 15);
                        fontWeightLookup = dictionary;
                    }
                    // An unknown key skips the switch and returns the Bold default at the end.
                    if (fontWeightLookup.TryGetValue(key, out num))
                    {
                        // When adding a name, add both the dictionary entry and its case; an entry
                        // without a case falls through to Bold.
                        switch (num)
                        {
                            case 0:
                                return FontWeights.Black;

                            case 1:
                                return FontWeights.Bold;

                            case 2:
                                return FontWeights.DemiBold;

                            case 3:
                                return FontWeights.ExtraBlack;

                            case 4:
                                return FontWeights.ExtraBold;

                            case 5:
                                return FontWeights.ExtraLight;

                            case 6:
                                return FontWeights.Heavy;

                            case 7:
                                return FontWeights.Light;

                            case 8:
                                return FontWeights.Medium;

                            case 9:
                                return FontWeights.Normal;

                            case 10:
                                return FontWeights.Regular;

                            case 11:
                                return FontWeights.SemiBold;

                            case 12:
                                return FontWeights.Thin;

                            case 13:
                                return FontWeights.UltraBlack;

                            case 14:
                                return FontWeights.UltraBold;

                            case 15:
                                return FontWeights.UltraLight;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached on null input, an unknown name or any caught exception.
            return bold;
        }
    }
}
