/*
 * One search-result line, holding code page, line number, token offset, colours and code, with a
 * space-separated text form that starts with a marker and that FromString parses back.
 */
using System;

namespace PelneLin
{
	class ESSIndexResultItem
	{
		public int codePage;			// Code page of text in current chunk.
		public int lineNumber;
		public int tokenOffset;
		public string colours;
		public string code;

		public ESSIndexResultItem(int codePage, int lineNumber, int tokenOffset, string colours, string code)
		{
			this.codePage = codePage;
			this.lineNumber = lineNumber;
			this.tokenOffset = tokenOffset;
			this.colours = colours;
			this.code = code;
		}

		public override string ToString()
		{
			return "▪ " + codePage.ToString() + " " + lineNumber.ToString() + " " + tokenOffset.ToString()
				+ " " + colours + " " + code;
		}

		static public ESSIndexResultItem FromString(string s)
		{
			// The split limit of 6 keeps spaces inside the code in the last part, so colours must
			// not contain spaces; text not starting with the marker yields null.
			string[] bits = s.Split(new char[] { ' ' }, 6);
			if (bits[0] == "▪")
				return new ESSIndexResultItem(int.Parse(bits[1]), int.Parse(bits[2]), int.Parse(bits[3]), bits[4], bits[5]);
			else
				return null;
		}
	}
}
