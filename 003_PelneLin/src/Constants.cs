/*
 * Holds fixed program values: two decoded display strings, the Unix epoch, a title suffix, two
 * limits, an interval of 14400 seconds (four hours) and a day count.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Xml.XPath;

namespace PelneLin {
	class Constants {
		private Constants() {} // This is used statically and shouldn't be constructed
	public static readonly string productName = KeyChecker.Decode( "Pmdta2Ja" +
"ZxlMa" +
"G5" +
"rXF4ZTF5aa1xh" );
	public static readonly string noticeText = KeyChecker.Decode( "Q l8Zc" +
"mhuGV" +
"xob" +
"mVdGV5mWmJ" +
"lGWJt GW1o G" +
"VxrW m xhOV5nbW" +
"tiWmcnX GhmG X BeIF0ZW1" +
"4ZZ" +
"m 5cYRloW2ViYF5dGg.." );
	public static DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
	public static string titleSuffix = " »";
	public static int largeLimit = 5500;
	public static int smallLimit = 5;
	public static int intervalSeconds = 14400;
	/// <summary>
	/// 14400 + 1800 gives 16200 seconds, which is four and a half hours.
	/// </summary>
	public static int extendedIntervalSeconds = intervalSeconds + 1800;
	public static int dayCount = 20;
	}
}
