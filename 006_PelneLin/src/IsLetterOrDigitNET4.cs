/*
 * Answers letter-or-digit questions by indexing a precomputed per-character lookup table.
 */
namespace PelneLin
{
    public partial class IsLetterOrDigitNET4
    {
        private static bool[] letterOrDigitTable;

        /// <summary>
        /// The table must be non-null with 65536 entries before any call.
        /// </summary>
        public static bool IsLetterOrDigit(char c) => letterOrDigitTable[(int)c];
    }
}
