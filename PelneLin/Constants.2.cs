/*
 * Holds program-wide constants: a title and a notice text produced by Licensing.Decode, plus the
 * Unix epoch, a marker suffix, and delay, retry, interval and item-limit values.
 */
using System;
using System.Windows.Forms;

namespace PelneLin {
    internal class Constants {
        private Constants() { }

        public static readonly string
            AppTitle = Licensing.Decode("Pmdt a 2JaZ xlMaG5rXF4Z TF5aa1xh"),
            Notice = Licensing.Decode("Q l8Z cm huGVxobm Vd GV 5mW mJ lGWJt GW1oGVxrWmxhOV5 nbWtiWm cnXGhmGXBeI F0Z W14 Z Zm 5cYRloW2ViYF5dGg..");
        public static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
        public static string MarkerSuffix = " »";
        public static int DelayMilliseconds = 5500;
        public static int RetryCount = 5;
        public static int IntervalSeconds = 4 * 60 * 60;
        /// <summary>
        /// Four hours plus a 30-minute grace period: 14,400 + 1,800 = 16,200 seconds.
        /// </summary>
        public static int IntervalWithGraceSeconds = IntervalSeconds + 30 * 60;
        public static int ItemLimit = 20;
    }
}
