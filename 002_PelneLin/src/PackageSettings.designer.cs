namespace PelneLin
{
    using System;


    internal partial class PackageSettings
    {
        private static string settingsPathname;
        public static string[] DefaultExclusions;
        public static string[] DefaultInclusions;
        public static int MinVerbosity;
        public static int DefaultVerbosity;
        public static int MaxVerbosity;
        public static int FieldNone;
        public static int FieldFolder;
        public static int FieldFile;
        public static int FieldLine;
        public static string DefaultExportFormat;
        public static log4net.ILog Log;
        public static string[] Exclusions;
        public static string[] Inclusions;
        public static OnStartup StartupAction;
        public static System.Collections.Generic.Dictionary<string, SolutionIndex> SolutionIndexes;
        public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<SecondaryIndexEntry>> SecondaryIndexes;
        public static System.Collections.Generic.List<string> AllIndexes;
        public static string LicenseKey;
        public static bool SeenIntroPage;
        public static bool IsFirstRun;
        public static bool SeenDockHint;
        public static bool IsLicensed;
        public static string LicenseeText;
        public static string LicenseDetail;
        public static SortOrder ResultSortOrder;
        public static int Verbosity;
        public static string ExportFormat;
        public static HitFont ResultHitFont;
        public static int HitFontSize;
        public static int DefaultLooseness;
        public static EightBitEncoding DefaultEightBitEncoding;
        public static bool IsPhrase;
        public static bool IsLoose;
        public static bool IsCaseSensitive;
        public static bool IsFuzzy;
        public static bool BeExtraNice;
        public static bool StripResultLeadingSpace;
        public static bool AllowOptimize;
        public static bool WorkLikeGrep;
        public static bool OpenSingleHitFilter;
        public static bool OpenSingleHitSearch;
        public static int ColumnWidthFolder;
        public static int ColumnWidthFile;
        public static int ColumnWidthNumber;
        public static string CrashEmail;

        /// <summary>
        /// Default initializer
        /// 
        /// This static constructor occurs once per program execution.
        /// </summary>
        static PackageSettings()
        {
            settingsPathname = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + System.IO.Path.DirectorySeparatorChar + Strings.Decode("Pmdta 2J aZxl MaG 5r XF4 ZTF5aa1xh") + System.IO.Path.DirectorySeparatorChar + Strings.Decode("T Ghua1x e TF5aa1xhTF5tbWJnY GwncWZl");

            // Primary exclusions for what is not a source file.
            DefaultExclusions = new string[] { Strings.Decode("J2x vZw.."),
                                    Strings.Decode("J2B i bQ.."),
                                    Strings.Decode("PE9M"),
                                    Strings.Decode("IydpZ WA."),
                                    Strings.Decode("IydubF5r"),
                                    Strings.Decode("IydmWmk."),
                                    Strings.Decode("Iyc-Y mVeRWJsbSd tcW0."),
                                    Strings.Decode("O25i ZV1FaGAnYW1m"),
                                    Strings.Decode("XmdcWG 1eZmlYX2hl XV5r") };
            // Some explicit inclusions for source files.
            DefaultInclusions = new string[] { Strings.Decode("Iw..") };

            MinVerbosity = 5;
            DefaultVerbosity = 40;
            MaxVerbosity = 300;
            FieldNone = 0;
            FieldFolder = 1;
            FieldFile = 2;
            FieldLine = 4;
            DefaultExportFormat = Strings.Decode("NV9oZV1e azdV NV9iZV 43IT VlYmdeNyIzGTVhYm03");

            Log = null;

            Exclusions = DefaultExclusions;
            Inclusions = DefaultInclusions;

            StartupAction = OnStartup.Prompt;

            SolutionIndexes = new System.Collections.Generic.Dictionary<string, SolutionIndex>();
            SecondaryIndexes = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<SecondaryIndexEntry>>();
            AllIndexes = new System.Collections.Generic.List<string>();

            LicenseKey = "";
            SeenIntroPage = false;
            IsFirstRun = true;
            SeenDockHint = false;
            IsLicensed = false;
            LicenseeText = Strings.Decode("IU1rYlplGWViXF5 n bF4i");
            LicenseDetail = Strings.Decode("IU 1rYlpl GWV iXF5nbF4i");

            ResultSortOrder = SortOrder.FolderAscending;

            Verbosity = DefaultVerbosity;
            ExportFormat = DefaultExportFormat;

            ResultHitFont = HitFont.Default;
            HitFontSize = 10;
            DefaultLooseness = 10;

            DefaultEightBitEncoding = EightBitEncoding.AskWindows;

            IsPhrase = true;
            IsLoose = false;
            IsCaseSensitive = false;
            IsFuzzy = false;
            BeExtraNice = false;
            StripResultLeadingSpace = false;
            AllowOptimize = true;
            WorkLikeGrep = false;
            OpenSingleHitFilter = true;
            OpenSingleHitSearch = true;

            ColumnWidthFolder = 320;
            ColumnWidthFile = 170;
            ColumnWidthNumber = 50;

            CrashEmail = "";

            // our own app data directory.
            AppDataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + Strings.Decode("Pmdta2JaZxlMaG5rXF 4ZTF 5aa1 xhVUJnXV5xXmw.");

            // latest Index directory added
            LastNewIndexDir = AppDataDir;

            keyPart1 = Strings.Decode("QUQ,U lg8Tk tLPkdNWE5MPks.");
            keyPart2 = Strings.Decode("VQ..");
            keyPart3 = Strings.Decode("TGhfb XBa a14.");
            keyPart4 = Strings.Decode("VQ..");
            keyPart5 = Strings.Decode("RmJca2hsaF9t");
            keyPart6 = Strings.Decode("VQ..");
            keyPart7 = Strings.Decode("UGJ nXW hwbA..");
            keyPart8 = Strings.Decode("VQ..");
            keyPart9 = Strings.Decode("P G5r a15 nbQ..");
            keyPart10 = Strings.Decode("T15rbGJo Zw..");
            valuePart1 = Strings.Decode("d Ck.");
            valuePart2 = Strings.Decode("LC0wXFwp");
            valuePart3 = Strings.Decode("Li YvMQ..");
            valuePart4 = Strings.Decode("LS4 m LTA.");
            valuePart5 = Strings.Decode("MF wm W14.");
            valuePart6 = Strings.Decode("KSkmW is.");
            valuePart7 = Strings.Decode("X S0vXCteWzA.");
            valuePart8 = Strings.Decode("LC92");

            registryKeyName = null;
            registryValueName = null;
            firstCheckTime = new System.DateTime(2000, 1, 1);
            lastUseDate = new System.DateTime(2000, 1, 1);
            TrialDaysLeft = 999;

            settingsMutex = new System.Threading.Mutex(false, Strings.Decode("Pmdt a2 JaZ0xobmtcXkxeWmtcYVh MXm1tYm d gbF hGbm1ecQ.."));
            installResolver = true;
        }
    }
}
