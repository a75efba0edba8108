using System.Collections.Generic;

namespace Talteto.Shared.Helpers.Versacode
{
    /// <summary>
    /// A GS1 application identifier: its code and the length of its data (fixed, or the maximum
    /// of a variable field that ends at a group separator or at the end of the text).
    /// </summary>
    public class AII
    {
        public AII(string ai, int length, bool fixedLength)
        {
            AI = ai;
            Length = length;
            FixedLength = fixedLength;
        }

        public string AI { get; }
        public int Length { get; }
        public bool FixedLength { get; }
    }

    /// <summary>
    /// Splits GS1-128 text into its application identifiers. An SSCC (AI 00) gives its 17 digits
    /// and, under the key "CheckSum", its check digit.
    /// </summary>
    public static class GS1
    {
        const char GroupSeparator = (char)29;

        static readonly Dictionary<string, AII> Identifiers = new Dictionary<string, AII>
        {
            { "00", new AII("00", 18, true) },
            { "01", new AII("01", 14, true) },
            { "02", new AII("02", 14, true) },
            { "10", new AII("10", 20, false) },
            { "11", new AII("11", 6, true) },
            { "13", new AII("13", 6, true) },
            { "15", new AII("15", 6, true) },
            { "17", new AII("17", 6, true) },
            { "21", new AII("21", 20, false) },
            { "37", new AII("37", 8, false) },
        };

        /// <summary>
        /// Parses from the start of the text until an unknown identifier; text that does not start
        /// with a known identifier gives an empty result. With throwException an unknown identifier
        /// throws instead.
        /// </summary>
        public static Dictionary<AII, string> Parse(string data, bool throwException)
        {
            var result = new Dictionary<AII, string>();
            var position = 0;
            data = data ?? string.Empty;
            while (position + 2 <= data.Length)
            {
                if (data[position] == GroupSeparator)
                {
                    position++;
                    continue;
                }
                if (!Identifiers.TryGetValue(data.Substring(position, 2), out var ai))
                {
                    if (throwException)
                        throw new KeyNotFoundException("Unknown GS1 application identifier at " + position);
                    break;
                }
                position += 2;
                string value;
                if (ai.FixedLength)
                {
                    if (position + ai.Length > data.Length)
                        break;
                    value = data.Substring(position, ai.Length);
                    position += ai.Length;
                }
                else
                {
                    var end = data.IndexOf(GroupSeparator, position);
                    var length = (end < 0 ? data.Length : end) - position;
                    if (length > ai.Length)
                        length = ai.Length;
                    value = data.Substring(position, length);
                    position += length;
                }
                if (ai.AI == "00")
                {
                    result.Add(ai, value.Substring(0, 17));
                    result.Add(new AII("CheckSum", 1, true), value.Substring(17));
                }
                else
                {
                    result[ai] = value;
                }
            }
            return result;
        }
    }
}
