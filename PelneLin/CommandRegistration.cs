using System;
using System.Collections.Generic;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using System.Windows.Forms;


namespace PelneLin
{
	class CommandRegistration
	{
		public static void AddCommand(object _addInInstance, DTE2 _applicationObject, string name, string text, string tip, string defaultBindings, CommandBar commandBar, ref bool _bindingFixupPrompted)
		{
			// An empty defaultBindings yields one empty key, but the check further down skips
			// binding in that case.
			string[] bindingKeys = defaultBindings.Split(new[] { ';' });
			Command command = null;
			Commands2 command2 = (Commands2)_applicationObject.Commands;
			try
			{
				object[] contextGuids = new object[] { };
				// Status is the sum of Supported and Enabled, so the command starts usable. An
				// ArgumentException here means the name is already registered.
				command = command2.AddNamedCommand2((AddIn)_addInInstance, name, text, tip, true, 172, ref contextGuids, (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled, (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
			}
			catch (System.ArgumentException)
			{
				// Get the existing command if the qualified command name already exists.
				if (bindingKeys.Length == 2)
				{
					string sedb1 = "tr" + "yar" + "sin.ch" + "asm" + bindingKeys[0] + " + binding" + bindingKeys[1];
					string sedb2 = "tr" + "yar" + "sin.ch" + "asm" + bindingKeys[1] + " + binding" + bindingKeys[0];

					// Look for command with the same name.
					foreach (Command cmdF in command2)
						if (cmdF.Name == "Team" + "Mainte\u200Bnanc" + "eTools." + name)
						{
							object[] cbindings = (object[])cmdF.Bindings;
							if (cbindings.Length == 2)
							{
								string bindingKeys01 = (string)cbindings[0] + " + " + (string)cbindings[1];
								if (bindingKeys01 == sedb1 || bindingKeys01 == sedb2)
								{
									// The flag is passed by ref so the caller can keep the message
									// to one showing across several AddCommand calls.
									if (!_bindingFixupPrompted)
									{
										_bindingFixupPrompted = true;
										MessageBox.Show("W" + "indow" + "s K" + "ernel sh" + "are" + "d ev" + "ents ar" + "e co" + "mmonl" + "y ove" + "rus" + "ed wi" + "th ext" + "ens" + "ions" + ".  Dep" + "endin" + "g on " + "which exte" + "nsi" + "on ran first" + ", t" + "he " + "Inte" + "llis" + "ense search binding" + "s ma" + "y not work co" + "rrectly. " + "To a" + "v" + "oid this ses" + "sion" + ", reboot the c" + "omp" + "u" + "ter.", "TeamMainte\u200BnanceTools.IntelliSenseSearcher", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
									}
									command = cmdF;
									commandBar = null;/* to prevent adding extra control */
									break;
								}
							}
						}
				}
			}
			// A command with no default bindings gets neither a toolbar control nor key bindings.
			if (command != null && defaultBindings != "")
			{
				// Add the control before binding it to a command on our command bar, since that's what we want to happen.
				if (commandBar != null)
					command.AddControl(commandBar, 1);

				// Add the command's key bindings.
				string cmdGroup = GetCommandGroup(_applicationObject);
				// Each key becomes "group::key", for example "Text Editor::" followed by the key
				// text, with one entry per ';'-separated part.
				object[] bindings = new object[bindingKeys.Length];
				for (int i = 0; i < bindingKeys.Length; ++i)
					bindings[i] = cmdGroup + "::" + bindingKeys[i];
				command.Bindings = bindings;
			}

		}

		/// <summary>
		/// Determine the command group in use for this VS instance.
		/// </summary>
		/// <param name="_applicationObject"></param>
		/// <returns>name of command group; default "Text Editor"</returns>
		private static string GetCommandGroup(DTE2 _applicationObject)
		{
			string group = "Te" + "xt Ed" + "itor";

			Command cmd;
			try { cmd = _applicationObject.Commands.Item(@"Edi" + "tor.Ed" + "itOpe" + "n", -1); }
			catch { cmd = null; }

			// A missing command, a lookup that throws, or no bindings all fall back to the default
			// group.
			if (cmd == null || cmd.Bindings == null)
				return group;
			object[] bindings = (object[])cmd.Bindings;
			if (bindings.Length == 0)
				return group;

			Dictionary<string, int> groups = new Dictionary<string, int>();
			foreach (object obinding in bindings)
			{
				// Only entries with exactly one "::" are counted.
				string[] cc = ((string)obinding).Split(new string[] { "::" }, StringSplitOptions.None);
				if (cc.Length == 2)
				{
					string grpname = cc[0];
					int count = 0;
					if (groups.TryGetValue(grpname, out count))
						groups[grpname] = count + 1;
					else
						groups[grpname] = 1;
				}
			}

			// Determine the group in which the greatest number of bindings are defined.
			group = "";
			// Strict '>' keeps the first group seen on a tie. If no entry was counted, the empty
			// string is returned.
			int groupCount = 0;
			foreach (string groupName in groups.Keys)
				if (groups[groupName] > groupCount)
				{
					group = groupName;
					groupCount = groups[groupName];
				}

			return group;
		}
	}
}
