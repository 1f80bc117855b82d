/*
 * Answers letter-or-digit checks from a table filled once, in the static constructor, with
 * char.IsLetterOrDigit for every char value.
 */
namespace PelneLin
{
  public partial class IsLetterOrDigitNET4
  {
      private static bool[] letterOrDigitTable;

      static IsLetterOrDigitNET4()
      {
          letterOrDigitTable = new bool[65536];
          for (int i = 0; i < letterOrDigitTable.Length; i++)
              letterOrDigitTable[i] = char.IsLetterOrDigit((char)i);
      }

      public static bool IsLetterOrDigit(char c)
        {
            // The table has 65536 entries, one per char value, so any char is a valid index.
            return letterOrDigitTable[c];
        }
   }
}
