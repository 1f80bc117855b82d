/*
 * Gathers shared enums, Win32 message and style values, a Shell32 interop wrapper, a COM
 * service-provider interface, three index exception types and a log adapter. Most enums are plain
 * lists whose first member is the zero default. The Win32 enums carry fixed numbers that must
 * equal the values Windows defines, because they are compared with or sent as native messages and
 * flags. LuceneLogAdapter lets code that writes lines to a StreamWriter send those lines to a
 * log4net logger instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using log4net;

namespace PelneLin
{
	public enum MouseActivateFlags
	{
		/// <summary>
		/// Value 4 is the Windows result for WM_MOUSEACTIVATE meaning: do not activate the window,
		/// and discard the mouse message.
		/// </summary>
		MA_NOACTIVATEANDEAT = 0x0004
	} 

	public enum ClassStyles : uint
	{
		CS_DROPSHADOW = 0x00020000
	}
	public enum WindowExStyles
	{
		WS_EX_CLIENTEDGE = 0x00000200,
		WS_EX_STATICEDGE = 0x00020000,
	}
	/// <summary>
	/// The enum needs uint backing because WS_POPUP, 0x80000000, does not fit in a signed int. The
	/// LVS_ values sit in the low bits that Windows leaves for control-specific styles, so they can
	/// be OR'ed with window styles.
	/// </summary>
	public enum WindowStyles : uint
	{
		WS_VSCROLL = 0x00200000,
		WS_BORDER = 0x00800000,
		WS_POPUP = 0x80000000,

		LVS_REPORT = 0x0001,
		LVS_NOCOLUMNHEADER = 0x004000,
		LVS_SHOWSELALWAYS = 0x0008,
	}

	public enum Msgs : uint
	{
		WM_NULL = 0,
		WM_CREATE = 1,
		WM_DESTROY = 2,

		WM_MOUSELEAVE = 0x02A3,
		WM_MOUSEMOVE = 0x0200,
		WM_MOUSEWHEEL = 0x020A,
		WM_MOUSEACTIVATE = 0x21,
		WM_KEYDOWN = 0x100,
		WM_SYSKEYDOWN = 0x104,
		WM_LBUTTONDOWN = 0x0201,
		WM_MOUSEHOVER = 0x02A1,

		WM_SETFONT = 0x0030,
		WM_ERASEBKGND = 0x0014,
		WM_FONTCHANGE = 0x001d,
		WM_TIMER = 0x0113,
		WM_VSCROLL = 0x0115,

		WM_USER = 0x0400,
		WM_DPICHANGED_AFTERPARENT = 0x02E3,

		/// <summary>
		/// Derived from WM_USER: 0x0400 + 69 = 0x0445.
		/// </summary>
		EM_SETEVENTMASK = (WM_USER + 69),
		EM_SETRECT = 0xb3,
		EM_GETRECT = 0xb2,

		/// <summary>
		/// Decimal 11, which is 0x000B.
		/// </summary>
		WM_SETREDRAW = 11,

		/// <summary>
		/// Equals LVM_FIRST (0x1000) plus 39.
		/// </summary>
		LVM_GETTOPINDEX = 0x1027
	}

	public enum WriterMode
	{
		Client,
		Server,
		CommandLine
	}


	public enum ResultsListState
	{
		BLANK,
		NO_INDEX,
		NO_HITS,
		NO_QUERY,
		NO_QUERY_JUST_FILTERS,
		OUT_OF_MEMORY,
		RESULTS
	}

	internal enum ReEnableChoice
	{
		StayDisabled,
		JustReEnable,
		ReEnableAndContinue,
	}

	internal enum LexerState
	{
		PlainText,
		PlainTextLine,
		Keyword,
		String,
		RawString,
		Character,
		PreprocessorKeyword,
		RegionKeyword,
		BlockComment,
		InlineComment,
		HTMLAttributeName,
		HTMLAttributeEquals,
		HTMLAttributeValueSingle,
		HTMLAttributeValueDouble,
		HTMLAttributeValueNone,
		HTMLAttributeValueCloseQuote,
		HTMLComment,
		HTMLElementName,
		HTMLEntity,
		HTMLASPScriptOpen,
		HTMLASPScriptClose,
		HTMLASPDirectiveOpen,
		HTMLASPDirectiveClose,
		HTMLPHPScriptOpen,
		HTMLPHPScriptClose,
		HTMLPHPDirectiveOpen,
		HTMLPHPDirectiveClose,
		HTMLClientSideScript,
		HTMLTagDelimiterOpen,
		HTMLTagDelimiterClose,
		CSSSelector,
		CSSRuleBody,
		CSSPropertyName,
		CSSColon,
		CSSPropertyValue,
		CSSStringValueDouble,
		CSSStringValueSingle,
		CSSClosingBrace,
		CSSComment,
		NaughtySymbol,
		BackprimeIdentifier,
		SingleQuotedString,
		DoubleQuotedString,
		TripleSingleQuotedString,
		TripleDoubleQuotedString,
		DefinitionKeyword,
		Definition,
		Heredoc,
		Pop,
	}

	public enum Colour
	{
		PlainText,
		Keyword,
		String,
		RawString,
		PreprocessorKeyword,
		Comment,
		HTMLAttributeName,
		HTMLAttributeValue,
		HTMLComment,
		HTMLElementName,
		HTMLEntity,
		HTMLOperator,
		HTMLServerSideScript,
		HTMLTagDelimiter,
		CSSComment,
		CSSPropertyName,
		CSSPropertyValue,
		CSSSelector,
		CSSStringValue,
		Definition,
		PlainTextBackground,
		None
	}

	public enum Language
	{
		C,
		CPlusPlus,
		CSharp,
		JSharp,
		JScript,
		VB,
		VBScript,
		HTML,
		XML,
		CSS,
		Naughty,
		FSharp,
		Python,
		PHP,
		SQL,
		None
	}

	public enum ESSQueryPartType
	{
		QP_QUERY,
		QP_PREFIX,
		QP_POSITIVE_FILTER,
		QP_NEGATIVE_FILTER
	};

	public enum EightBitEncoding
	{
		AskWindows,
		UseACP,
		UseUTF8
	};

	public enum HitFont
	{
		Default,
		Editor
	};

	public enum IndexExceptionFormResult
	{
		IEFR_Ignore,
		IEFR_Disable,
		IEFR_Crash,
		IEFR_Retry
	};

	public enum SortOrder
	{
		FolderAscending,
		FolderDescending,
		FileAscending,
		FileDescending,
		ExtensionAscending,
		ExtensionDescending
	}

	public enum GetReaderReason
	{
		GET_READER_FOR_SEARCH,
		GET_READER_FOR_CHUNKS,
	}

	public enum SearchFormStatusText
	{
		READY,
		INDEX_OPENED,
		NO_INDEX_LOADED,
		UP_TO_DATE,
		AWAITING_DISK_SPACE,
		RETRYING,
		OPTIMIZING_INDEX,
		INDEX_OPTIMIZED,
		SCANNING,
		INDEXING,
		INEXCLUDING
	}

	internal class __Shell32 
	{
		public const int MAX_PATH = 256;
		public const uint SHGFI_ICON = 0x100;
		public const uint SHGFI_SMALLICON = 0x000000001;
		public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
		public const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

		/// <summary>
		/// Fills psfi with data for pszPath. For example, SHGFI_ICON | SHGFI_SMALLICON |
		/// SHGFI_USEFILEATTRIBUTES gives 0x111, which asks for a small icon judged from the name
		/// and dwFileAttributes, such as FILE_ATTRIBUTE_NORMAL, without needing the file to exist.
		/// An hIcon returned this way must be released with DestroyIcon.
		/// </summary>
		[DllImport("Shell32.dll", EntryPoint = "SHGetFileInfo")]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
			ref __SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		/// <summary>
		/// The field order and the fixed ByValTStr sizes, 256 and 80 characters, set the marshalled
		/// layout that SHGetFileInfo writes into. cbFileInfo is expected to be the marshalled size
		/// of this struct.
		/// </summary>
		public struct __SHFILEINFO
		{
			public const int NAMESIZE = 80;
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAMESIZE)]
			public string szTypeName;
		}
	}

	[ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IServiceProvider {
		/// <summary>
		/// PreserveSig returns the raw HRESULT instead of throwing, so callers must check the
		/// result; 0 (S_OK) means obj was set.
		/// </summary>
		[PreserveSig]
		int QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object obj);
	}

	public class ESSIndexLockedException : ESSIndexException
	{
		/// <summary>
		/// Stores userInformed in the inherited _userInformed field; the two exception types below
		/// follow the same pattern.
		/// </summary>
		public ESSIndexLockedException(bool userInformed)
			: base()
		{
			_userInformed = userInformed;
		}
	}

	public class ESSMissingIndexException : ESSIndexException
	{
		public ESSMissingIndexException(bool userInformed)
			: base()
		{
			_userInformed = userInformed;
		}
	}

	public class ESSIndexUnavailableException : ESSIndexException
	{
		public ESSIndexUnavailableException(bool userInformed)
			: base()
		{
			_userInformed = userInformed;
		}
	}

	public class LuceneLogAdapter : StreamWriter
	{
		private ILog _log;
		/// <summary>
		/// The base writer wraps a MemoryStream. Only WriteLine(string) is overridden to go to the
		/// log, so other Write overloads go into that in-memory stream.
		/// </summary>
		public LuceneLogAdapter(ILog log) : base(new MemoryStream())
		{
			_log = log;
		}
		public override void WriteLine(string line)
		{
			_log.Info(line);
		}
	}


	public interface IListPopulator
	{
		void populateList(string indexPathnameToSelect);
	}
}
