/*
 * Packs a list of strings into one string and back, using backslash both as separator and as
 * escape. Merge doubles each backslash inside a text, ends every text with a single backslash and
 * then drops the final one. Unmerge reads a doubled backslash as a literal one and a single
 * backslash as a split point. Replace undoes the escaping but turns separators into a chosen
 * character instead of splitting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace qualelia.HD.Common
{
    public static class Escaper
    {
        public static readonly char EscapeChar = '\\';
        public static readonly char[] ReplaceChars = new char[] { EscapeChar, EscapeChar };

        static void Escape(StringBuilder sb, string text)
        {
            // Null or empty texts add nothing, not even a separator, so they do not survive a
            // Merge/Unmerge round trip.
            if (String.IsNullOrEmpty(text)) return;

            string s = text;
            for (int c = 0; c < s.Length; c++)
            {
                char character = s[c];
                if (character == EscapeChar)
                    sb.Append(ReplaceChars);
                else
                    sb.Append(character);
            }
            sb.Append(EscapeChar);
        }

        public static string Merge(IEnumerable<string> texts)
        {
            var sb = new StringBuilder();
            foreach (var text in texts)
                Escape(sb, text);
            // Removes the separator after the last text; for a\b and c the result is a\\b\c.
            if (sb.Length > 0)
                return sb.ToString(0, sb.Length - 1);
            else
                return "";
        }

        public static List<string> Unmerge(string text)
        {
            var texts = new List<string>();
            if (!String.IsNullOrEmpty(text))
            {
                var sb = new StringBuilder();
                for (int i = 0; i < text.Length; ++i)
                {
                    char character = text[i];
                    if (character == EscapeChar)
                    {
                        if (i < text.Length - 1 && text[i + 1] == EscapeChar) // escaped
                        {
                            sb.Append(EscapeChar);
                            ++i;
                        }
                        else
                        {
                            texts.Add(sb.ToString());
                            sb.Clear();
                        }
                    }
                    else
                        sb.Append(character);
                }

                // Text after the last separator is kept only if it is non-empty, so a trailing
                // separator adds no empty entry.
                if (sb.Length > 0) texts.Add(sb.ToString());
            }
            return texts;
        }

        public static string Replace(string text, char replacer)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; ++i)
            {
                char character = text[i];
                if (character == EscapeChar)
                {
                    if (i < text.Length - 1 && text[i + 1] == EscapeChar) // escaped
                    {
                        sb.Append(EscapeChar);
                        ++i;
                    }
                    else
                    {
                        // For a\\b\c and '/', the doubled backslash stays one backslash and the
                        // single one becomes '/', giving a\b/c.
                        sb.Append(replacer);
                    }
                }
                else
                    sb.Append(character);
            }

            return sb.ToString();
        }
    }
}
