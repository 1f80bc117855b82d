/*
 * Holds the command-set GUID and four consecutive command IDs, 260 to 263. SetupCommandsAndToolbar
 * accepts the add-in, DTE and toolbar arguments, but its body is empty, so calling it changes
 * nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CommandBar = Microsoft.VisualStudio.CommandBars.CommandBar;
using DTE2 = EnvDTE80.DTE2;
using Window = EnvDTE.Window;

namespace PelneLin
{
	internal class CommandSetup
	{
		/// <summary>
		/// Built once when the type loads; a decoded value that is not a valid GUID string would
		/// make the type initializer throw.
		/// </summary>
		public static readonly Guid CommandSetGuid = new Guid(StringDecoder.Decode("X S5 bKypdL iom L 1 w sL SYtKzI sJl ot Xl8mXyktXTFaKVwvLy8u"));

		public const Int32 Command_PelneLinNextHit = 260;
		public const Int32 Command_PelneLinPreviousHit = 261;
		public const Int32 Command_PelneLinNextFile = 262;
		public const Int32 Command_PelneLinPreviousFile = 263;

		#region Old-style command management

		public static void SetupCommandsAndToolbar(object _addInInstance, EnvDTE80.DTE2 _applicationObject, String name, String text, String tip, String defaultBindings, CommandBar commandBar, ref Boolean _bindingFixupPrompted)
		{
		}
		#endregion
	}
}
