/*
 * Enumerations shared by the search code: search option flags, status-bar states, a
 * mouse-activation result, source languages and syntax-colour categories.
 */
using System;
using System.Windows.Forms;

namespace PelneLin
{
	/// <summary>
	/// Each value is a distinct bit, so options combine with bitwise OR; None (zero) means no
	/// option is set.
	/// </summary>
	public enum SearchFormOptions : uint
	{
		None = 0x00,
		Quiet = 0x01,
		Server = 0x02,
		Watch = 0x04
	};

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
	};

	public enum MouseActivateFlags
	{
		/// <summary>
		/// Matches the Win32 WM_MOUSEACTIVATE result that leaves the window inactive and discards
		/// the mouse message.
		/// </summary>
		MA_NOACTIVATEANDEAT = 0x0004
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
	};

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
	};
}
