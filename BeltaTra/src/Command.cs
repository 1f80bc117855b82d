/*
 * Registers eight menu commands in one group with the IDE command service and forwards each one by
 * name to a dynamically typed add-in. Initialize builds the shared instance, whose constructor
 * adds one MenuCommand per table key, all routed to OnCommand. OnCommand maps the sender's ID back
 * to a name and calls the add-in's Exec.
 */
using System;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using System.Collections.Generic;

namespace BeltaTra
{
    internal sealed class Command
    {
        public const int Command_GoToPelneLin = 0x100;
		public const int Command_FocusPelneLin = 0x101;
		public const int Command_PelneLinSubstringSearch = 0x102;
		public const int Command_PelneLinFileOpen = 0x103;
		public const int Command_PelneLinNextHit = 0x104;
		public const int Command_PelneLinPreviousHit = 0x105;
		public const int Command_PelneLinNextFile = 0x106;
		public const int Command_PelneLinPreviousFile = 0x107;
		
		/// <summary>
		/// Only IDs present here are registered, and OnCommand looks up the name by the sender's
		/// ID, so a new command needs both a constant and an entry.
		/// </summary>
		private static Dictionary<int, string> vsixCommandToAddinCommand = new Dictionary<int, string>()
		{
			{ Command_GoToPelneLin, "Addin.Search" },
			{ Command_FocusPelneLin, "Addin.Activate" },
			{ Command_PelneLinSubstringSearch, "Addin.SubstringSearch" },
			{ Command_PelneLinFileOpen, "Addin.FileOpen" },
			{ Command_PelneLinNextHit, "Addin.Next" },
			{ Command_PelneLinPreviousHit, "Addin.Previous" },
			{ Command_PelneLinNextFile, "Addin.NextFile" },
			{ Command_PelneLinPreviousFile, "Addin.PreviousFile" }
		};

		/// <summary>
		/// Combined with each ID to form the CommandID under which the command is registered.
		/// </summary>
		public static readonly Guid MenuGroup = new Guid("d5b21d51-6c34-4293-a4ef-f04d8a0c6665");

        readonly Package _package;      
        /// <summary>
        /// Dynamic, so Exec is bound at run time and a mismatch surfaces only when a command runs.
        /// </summary>
        dynamic _addin;

		private Command(Package package, object addin)
		{
            if (package == null) {
                throw new ArgumentNullException("package");
            }			

            _package = package;			
            _addin = addin;

            OleMenuCommandService commandService =
                this.ServiceProvider.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // Without the command service, nothing is registered and the commands do nothing.
            if (commandService != null) {
				foreach (int vsixCommand in vsixCommandToAddinCommand.Keys)
				{					
					CommandID rootCommandID = new CommandID(MenuGroup, vsixCommand);
                	var menuItem = new MenuCommand(this.OnCommand, rootCommandID);
                	commandService.AddCommand(menuItem);
                }
            }
        }

        public static Command Instance {
            get;
            private set;
        }

        IServiceProvider ServiceProvider {
            get {
                return _package;
            }
        }
		
		public static void Initialize( Package package, dynamic addin)
		{
            // Each call builds a new instance and replaces Instance.
            Instance = new Command(package, addin);
        }
		
        private void OnCommand(object sender, EventArgs e)
        {
            MenuCommand vsixCommand = sender as MenuCommand;
			object CustomIn = null;
			object CustomOut = null;
			bool Done = false;
			// For example, ID 0x104 maps to "Addin.Next"; Exec gets the default option and empty
			// in/out values, and Done is ignored.
			_addin.Exec(vsixCommandToAddinCommand[vsixCommand.CommandID.ID], vsCommandExecOption.vsCommandExecOptionDoDefault, ref CustomIn, ref CustomOut, ref Done);
        }
    }	
}
