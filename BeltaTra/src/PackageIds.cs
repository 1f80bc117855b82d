/*
 * Integer IDs for one menu group, eight commands and eight image slots, kept as constants so they
 * can be used in switch cases and attributes.
 */
namespace BeltaTra
{
    /// <summary>
    /// Helper class that encapsulates all CommandIDs uses across VS Package.
    /// </summary>
    internal sealed class PackageIds
    {
        public const int PelneLinMenuGroup = 0x1020;

        /// <summary>
        /// Command IDs run consecutively from 0x0100 to 0x0107, so a new command would take 0x0108
        /// to stay distinct.
        /// </summary>
        public const int Command_GoToPelneLin = 0x0100;
        public const int Command_FocusPelneLin = 0x0101;
        public const int Command_PelneLinSubstringSearch = 0x0102;
        public const int Command_PelneLinFileOpen = 0x0103;
        public const int Command_PelneLinNextHit = 0x0104;
        public const int Command_PelneLinPreviousHit = 0x0105;
        public const int Command_PelneLinNextFile = 0x0106;
        public const int Command_PelneLinPreviousFile = 0x0107;

        /// <summary>
        /// Image indexes are numbered from 1 to 8, separate from the command ID range.
        /// </summary>
        public const int bmpPic1 = 0x0001;
        public const int bmpPic2 = 0x0002;
        public const int bmpPic3 = 0x0003;
        public const int bmpPic4 = 0x0004;
        public const int bmpPic5 = 0x0005;
        public const int bmpPic6 = 0x0006;
        public const int bmpPic7 = 0x0007;
        public const int bmpPic8 = 0x0008;
    }
}
