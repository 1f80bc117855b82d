// Stand-in for Visual Studio (not the real IDE): the DTE that the add-in is handed, with the members it
// calls. Each EnvDTE interface is served by a RealProxy that hands a call to the method of the same name
// on a plain class below; a member the add-in does not call throws NotImplementedException. A file opened
// through ItemOperations.OpenFile shows in a plain read-only editor window, whose caret and selection the text
// selection and edit points move.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;

namespace VisualStudioStandIn
{
	// Serves interface T from a plain object's methods of the same name.
	public class StandIn : RealProxy
	{
		public readonly object target;

		StandIn(Type type, object target) : base(type) { this.target = target; }

		// An interface's later version where there is one (Commands2 for Commands), as the add-in casts to it.
		static Type latest(Type type)
		{
			Type later = typeof(EnvDTE80.DTE2).Assembly.GetType("EnvDTE80." + type.Name + "2");
			return later != null && type.IsAssignableFrom(later) ? later : type;
		}

		public static T As<T>(object target) { return (T)As(typeof(T), target); }

		static object As(Type type, object target)
		{
			return target == null || type.IsInstanceOfType(target) ? target : new StandIn(type, target).GetTransparentProxy();
		}

		public static object Unwrap(object value)
		{
			StandIn proxy = value != null && RemotingServices.IsTransparentProxy(value) ? RemotingServices.GetRealProxy(value) as StandIn : null;
			return proxy != null ? proxy.target : value;
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			try
			{
				MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == call.ArgCount);
				if (method == null)
					throw new NotImplementedException("Visual Studio stand-in: " + call.MethodBase.DeclaringType.Name + "." + call.MethodName);
				object result = method.Invoke(target, call.Args.Select(Unwrap).ToArray());
				Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
				return new ReturnMessage(returnType.IsInterface ? As(latest(returnType), result) : result, null, 0, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
			catch (Exception e)
			{
				return new ReturnMessage(e, call);
			}
		}
	}

	// EnvDTE80.DTE2: the solution, the open editor windows, the commands' key bindings and the text editor's font.
	public class Dte
	{
		public readonly Solution solution = new Solution();
		public readonly List<Editor> editors = new List<Editor>();
		public readonly Dictionary<string, object[]> bindings = new Dictionary<string, object[]>();
		public Editor activeEditor;

		// Visual Studio is the global service provider of the SDK's shell helpers (this one offers no services) and runs
		// the message hooks.
		public Dte()
		{
			typeof(Microsoft.VisualStudio.Shell.ServiceProvider).Assembly.GetType("Microsoft.VisualStudio.Shell.OleServiceProvider")
				.GetProperty("GlobalProvider").SetValue(null, new NoServices());
			MessageHooks.Install();
		}

		public EnvDTE80.DTE2 AsDTE2() { return StandIn.As<EnvDTE80.DTE2>(this); }

		public string get_Version() { return "17.0"; }
		public Solution get_Solution() { return solution; }
		public Dte get_ItemOperations() { return this; }
		public Dte get_Commands() { return this; }
		public Document get_ActiveDocument() { return activeEditor != null ? activeEditor.document : null; }
		public Dte get_Windows() { return this; }
		public IEnumerator GetEnumerator() { return editors.Select(e => StandIn.As<EnvDTE.Window>(e.window)).ToList().GetEnumerator(); }
		public Properties get_Properties(string category, string page) { return new Properties(); }

		public void ExecuteCommand(string commandName, string args)
		{
			if (activeEditor != null)
				activeEditor.Activate();
		}

		// Commands2.Item: a command with its key bindings ("Global::Ctrl+Alt+F").
		public Command Item(object name, int id)
		{
			object[] keys;
			if (!bindings.TryGetValue((string)name, out keys))
				throw new ArgumentException("No command " + name);
			return new Command { bindings = keys };
		}

		// ItemOperations.OpenFile: shows the file in an editor window, or the window it is already in.
		public Window OpenFile(string fileName, string viewKind)
		{
			Editor editor = editors.FirstOrDefault(e => string.Equals(e.document.fullName, fileName, StringComparison.OrdinalIgnoreCase));
			if (editor == null)
			{
				editor = new Editor(this, fileName, System.IO.File.ReadAllText(fileName));
				editors.Add(editor);
				editor.FormClosed += (s, e) => { editors.Remove(editor); if (activeEditor == editor) activeEditor = null; };
				editor.Show();
			}
			activeEditor = editor;
			editor.Activate();
			return editor.window;
		}
	}

	public class NoServices : Microsoft.VisualStudio.OLE.Interop.IServiceProvider
	{
		public int QueryService(ref Guid service, ref Guid iid, out IntPtr obj)
		{
			obj = IntPtr.Zero;
			return unchecked((int)0x80004002);	// E_NOINTERFACE
		}
	}

	public class Solution
	{
		public string fullName = "";
		public bool get_IsOpen() { return fullName != ""; }
		public string get_FullName() { return fullName; }
	}

	public class Command
	{
		public object[] bindings;
		public object get_Bindings() { return bindings; }
	}

	// The FontsAndColors/TextEditor page: no colour items, so the add-in keeps its default colours.
	public class Properties
	{
		public Property Item(object index) { return new Property { name = (string)index }; }
	}

	public class Property
	{
		public string name;
		public object get_Object() { return null; }
		public object get_Value() { return name == "FontFamily" ? FontFamily.GenericMonospace.Name : null; }
	}

	// A plain editor window for one file.
	public class Editor : Form
	{
		public readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, BackColor = SystemColors.Window, ScrollBars = ScrollBars.Both, WordWrap = false, HideSelection = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10) };
		public readonly Document document;
		public readonly Window window;

		public Editor(Dte dte, string fileName, string contents)
		{
			document = new Document { editor = this, fullName = fileName };
			window = new Window { document = document };
			Text = fileName;
			Size = new Size(800, 600);
			text.Text = contents.Replace("\r\n", "\n").Replace("\n", "\r\n");
			Controls.Add(text);
			Activated += (s, e) => dte.activeEditor = this;
		}

		// The character index of a 1-based line and offset; ArgumentException outside the file, as in Visual Studio.
		public int position(int line, int offset)
		{
			if (line < 1 || line > text.Lines.Length + (text.Text.EndsWith("\n") ? 1 : 0) || offset < 1)
				throw new ArgumentException("line " + line + " is outside the document");
			int start = text.GetFirstCharIndexFromLine(line - 1);
			if (start < 0)
				start = text.TextLength;
			int end = text.Text.IndexOf("\r\n", start, StringComparison.Ordinal);
			return Math.Min(start + offset - 1, end < 0 ? text.TextLength : end);
		}
	}

	public class Window
	{
		public Document document;
		public Document get_Document() { return document; }
		public object get_Object() { return document.editor; }
	}

	public class Document
	{
		public Editor editor;
		public string fullName;
		public string get_FullName() { return fullName; }
		public bool get_Saved() { return true; }
		public EnvDTE.TextSelection get_Selection() { return StandIn.As<EnvDTE.TextSelection>(new Selection { editor = editor }); }
	}

	// TextSelection: the editor box's selection; the active point is its caret end.
	public class Selection
	{
		public Editor editor;
		int anchor = -1;

		public string get_Text() { return editor.text.SelectedText; }
		public Point get_ActivePoint() { return new Point { editor = editor, at = editor.text.SelectionStart + editor.text.SelectionLength }; }

		public void MoveToLineAndOffset(int line, int offset, bool extend)
		{
			int at = editor.position(line, offset);
			if (!extend)
				anchor = at;
			else if (anchor < 0)
				anchor = editor.text.SelectionStart;
			editor.text.Select(Math.Min(anchor, at), Math.Abs(at - anchor));
		}
	}

	// VirtualPoint, TextPoint and EditPoint: a character position in an editor.
	public class Point
	{
		public Editor editor;
		public int at;

		string all { get { return editor.text.Text; } }
		int lineStart { get { int i = at > 0 ? all.LastIndexOf('\n', at - 1) : -1; return i + 1; } }

		public EnvDTE.EditPoint CreateEditPoint() { return StandIn.As<EnvDTE.EditPoint>(new Point { editor = editor, at = at }); }
		public int get_LineCharOffset() { return at - lineStart + 1; }
		public void StartOfLine() { at = lineStart; }
		public void EndOfLine() { int i = all.IndexOf("\r\n", at, StringComparison.Ordinal); at = i < 0 ? all.Length : i; }
		public void MoveToPoint(object point, bool extend) { at = ((Point)point).at; }

		// The text to another point, or to a number of characters on (negative: back).
		public string GetText(object pointOrCount)
		{
			int other = pointOrCount is Point ? ((Point)pointOrCount).at : Math.Max(0, Math.Min(all.Length, at + Convert.ToInt32(pointOrCount)));
			return all.Substring(Math.Min(at, other), Math.Abs(other - at));
		}

		public void WordLeft(int count) { for (int i = 0; i < count; i++) { while (at > 0 && !isWord(at - 1)) at--; while (at > 0 && isWord(at - 1)) at--; } }
		public void WordRight(int count) { for (int i = 0; i < count; i++) { while (at < all.Length && isWord(at)) at++; while (at < all.Length && !isWord(at) && all[at] != '\r') at++; } }
		bool isWord(int i) { return char.IsLetterOrDigit(all[i]) || all[i] == '_'; }

		public bool TryToShow(EnvDTE.vsPaneShowHow how, object pointOrCount)
		{
			editor.text.ScrollToCaret();
			return true;
		}
	}
}
