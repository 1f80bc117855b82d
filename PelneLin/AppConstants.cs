/*
 * Holds constants shared across the program: a title and notice text, the Unix epoch, a marker
 * string, and timing and count values. The private constructor stops the class from being
 * instantiated.
 */
using System;

namespace PelneLin
{
    internal class AppConstants
    {
        private AppConstants()
        {
        }

        public static readonly string Title = Strings.Decode("Pmd ta2JaZ xlMaG 5rX F4 ZTF5aa1xh");
        public static readonly string Notice = Strings.Decode("Ql8Zcmhu GVxobm VdGV5mW mJlG WJt GW 1oG VxrWmxhOV5 nbWti Wmcn XGhmG XBeIF0ZW1 4Z Z m5cYRloW2ViYF5dGg..");
        public static DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0);
        public static string MoreMarker = " »";
        public static int TimerDelay = 5500;
        public static int RetryCount = 5;
        public static int IntervalSeconds = 14400;
        /// <summary>
        /// Computed once at type initialization as 14400 + 1800 = 16200 seconds. A later change to
        /// IntervalSeconds does not update it.
        /// </summary>
        public static int IntervalWithGraceSeconds = IntervalSeconds + 1800;
        public static int MaxEntries = 20;
    }
}
