/*
 * Compares strings by splitting each into alternating runs of digits and non-digits and matching
 * the runs pairwise from the left. A digit run sorts before a non-digit run at the same position.
 * Two digit runs compare by length and then by character. Two non-digit runs compare character by
 * character. NextMatchingCharacterIndex finds where each run ends, and Compare advances both
 * strings past runs that tie.
 */
using System.Collections.Generic;
using DeepL.Utilities.Extensions;

namespace DeepL.Utilities
{
    internal class AlphaNumericComparer : IAlphaNumericComparer
    {
        public int Compare(string x, string y)
        {
            // String == compares by value, so equal text and two nulls both return 0 here. A
            // single null fails at the first Length access below.
            if (x == y)
            {
                return 0;
            }

            int xStartIndex = 0;
            int yStartIndex = 0;

            // Each pass handles one run from each string, and the loop stops as soon as either
            // string is used up.
            while (xStartIndex < x.Length && yStartIndex < y.Length)
            {
                // The string with a digit at this position sorts first, e.g. "1a" before "a1".
                if (char.IsDigit(x[xStartIndex]) && !char.IsDigit(y[yStartIndex]))
                {
                    return -1;
                }

                if (!char.IsDigit(x[xStartIndex]) && char.IsDigit(y[yStartIndex]))
                {
                    return 1;
                }

                // End indexes are inclusive: for "abc12" starting at 0 this gives 2.
                int xEndIndex = NextMatchingCharacterIndex(xStartIndex, x);
                int yEndIndex = NextMatchingCharacterIndex(yStartIndex, y);

                if (char.IsDigit(x[xStartIndex]) && char.IsDigit(y[yStartIndex]))
                {
                    // A longer digit run is a larger number, so "9" (length 1) sorts before "10"
                    // (length 2) without parsing, and long runs cannot overflow. Leading zeros
                    // count as length, so "7" sorts before "007".
                    int xLength = xEndIndex - xStartIndex + 1;
                    int yLength = yEndIndex - yStartIndex + 1;

                    if (xLength < yLength)
                    {
                        return -1;
                    }
                    if (xLength > yLength)
                    {
                        return 1;
                    }

                    // Equal-length runs compare by char value, which matches numeric order because
                    // '0' to '9' are consecutive code points, e.g. "12" vs "19" stops at '2' <
                    // '9'.
                    for (int xCurrentIndex = xStartIndex, yCurrentIndex = yStartIndex; xCurrentIndex <= xEndIndex && yCurrentIndex <= yEndIndex; xCurrentIndex++, yCurrentIndex++)
                    {
                        int comparison = Comparer<char>.Default.Compare(x[xCurrentIndex], y[yCurrentIndex]);

                        if (comparison != 0)
                        {
                            return comparison;
                        }
                    }
                }

                // Non-digit runs compare by char code, not by culture, so 'B' (66) sorts before
                // 'a' (97).
                if (!char.IsDigit(x[xStartIndex]) && !char.IsDigit(y[yStartIndex]))
                {
                    int xCurrentIndex = xStartIndex;
                    int yCurrentIndex = yStartIndex;

                    for (; xCurrentIndex <= xEndIndex && yCurrentIndex <= yEndIndex; xCurrentIndex++, yCurrentIndex++)
                    {
                        int comparison = Comparer<char>.Default.Compare(x[xCurrentIndex], y[yCurrentIndex]);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                    }

                    if (yCurrentIndex > yEndIndex && xCurrentIndex <= xEndIndex)
                    {
                        return -1;
                    }
                    if (xCurrentIndex > xEndIndex && yCurrentIndex <= yEndIndex)
                    {
                        return 1;
                    }
                }

                // Both runs tied, so the next pass starts right after each run.
                xStartIndex = xEndIndex + 1;
                yStartIndex = yEndIndex + 1;
            }

            return 0;
        }

        /// <summary>
        /// Scans forward while each char has the same digit or non-digit kind as subject[start],
        /// and returns the last index of that run. For example, ("ab12", 2) returns 3. start must
        /// be a valid index.
        /// </summary>
        internal static int NextMatchingCharacterIndex(int start, string subject)
        {
            int end = start;

            for (; end < subject.Length && char.IsDigit(subject[end]) == char.IsDigit(subject[start]); end++)
            {
            }

            return end - 1;
        }
    }
}
