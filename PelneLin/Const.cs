/*
 * Holds constants shared across the program: a caption, which Settings passes to its message
 * boxes, a notice, the Unix epoch and several timing and count limits.
 */
using System;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// Const
	//
	// Description:
	//   Shared constant values.
	/////////////////////////////////////////////////////////////////////////////////////////
	internal class Const
	{
		private Const()
		{
		}

		public static readonly string messageCaption = Code_Decoder.Unscramble("Pmdta2 JaZx l MaG5 rXF4 ZTF5aa1xh");
		public static readonly string notice = Code_Decoder.Unscramble("Ql8Zcm huG V xobmVdGV5mWmJlGWJ tG W1 oGVx r Wmx hOV5nbWtiWmcnXG hmGX B e IF 0ZW14ZZm 5cYRloW2ViYF5dGg..");
		/// <summary>
		/// The epoch is built with DateTimeKind.Unspecified.
		/// </summary>
		public static DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
		public static string moreMarker = " »";
		public static int shortDelay = 5500;
		public static int smallCount = 5;
		public static int longPeriod = 14400;
		/// <summary>
		/// With these values this is 14400 + 1800 = 16200.
		/// </summary>
		public static int longPeriodWithMargin = longPeriod + 1800;
		public static int listLimit = 20;
	}
}
