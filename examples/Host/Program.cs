using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using Extensibility;
using VisualStudioStandIn;

namespace Host
{
	// Does Visual Studio's and the package's part: creates the add-in, hands it the stand-in DTE, shows the
	// search window, opens the solution file or folder given on the command line, offers the package's eight
	// commands with their keys, and shuts the add-in down when the window closes.
	static class Program
	{
		/// <summary>
		/// Each row holds a command name, menu text and key string. The key string feeds both the
		/// DTE binding and KeysConverter, so it must parse as Keys.
		/// </summary>
		public static readonly string[][] commands =
		{
			new[] { "Search", "Search for the selection or the word at the caret", "Ctrl+Alt+F" },
			new[] { "Activate", "Show the search window", "Ctrl+Alt+S" },
			new[] { "SubstringSearch", "Substring search for the selection", "Ctrl+Alt+U" },
			new[] { "FileOpen", "Find a file by name", "Ctrl+Alt+O" },
			new[] { "Next", "Next hit", "F8" },
			new[] { "Previous", "Previous hit", "Shift+F8" },
			new[] { "NextFile", "Next file", "Ctrl+F8" },
			new[] { "PreviousFile", "Previous file", "Ctrl+Shift+F8" },
		};

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Dte dte = new Dte();
			foreach (string[] command in commands)
				dte.bindings["EntrianSourceSearch.Addin." + command[0]] = new object[] { "Global::" + command[2] };

			PelneLin.Addin addin = new PelneLin.Addin();
			Array custom = new object[0];
			// The same empty custom array is passed back at shutdown.
			addin.OnConnection(dte.AsDTE2(), ext_ConnectMode.ext_cm_Startup, null, ref custom);

			Form window = new Form { Text = "Solmeria Source Search", Size = new Size(1000, 600) };
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem commandsMenu = new ToolStripMenuItem("Commands");
			foreach (string[] command in commands)
			{
				string name = "Addin." + command[0];
				ToolStripMenuItem item = new ToolStripMenuItem(command[1]) { ShortcutKeyDisplayString = command[2] };
				// A key string KeysConverter cannot parse throws here at startup.
				item.ShortcutKeys = (Keys)new KeysConverter().ConvertFromInvariantString(command[2]);
				item.Click += (s, e) =>
				{
					object varIn = null, varOut = null;
					bool handled = false;
					addin.Exec(name, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
				};
				commandsMenu.DropDownItems.Add(item);
			}
			menu.Items.Add(commandsMenu);

			Control searchWindow = addin.onToolWindowCreate1();
			searchWindow.Dock = DockStyle.Fill;
			window.Controls.Add(searchWindow);
			// The menu is added after the filled control, so it docks first and the search window
			// does not cover it.
			window.Controls.Add(menu);
			window.MainMenuStrip = menu;
			window.Shown += (s, e) =>
			{
				// With no argument the solution's name stays empty, so it reports as not open.
				if (args.Length > 0)
				{
					dte.solution.fullName = Path.GetFullPath(args[0]);
					addin.OnSolutionOpened();
				}
			};
			window.FormClosing += (s, e) =>
			{
				// Shutdown comes before disconnection, as a host shutting down would call them.
				addin.OnBeginShutdown(ref custom);
				addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			};
			Application.Run(window);
		}
	}
}
