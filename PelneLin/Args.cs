/*
 * Defines commands and their switches, builds a help text from them, and parses an argument array
 * into one chosen command plus a list of name/value arguments. The constructor only builds
 * HelpText; Parse must be called afterwards, and Command, Arguments and error then hold the
 * outcome. A switch whose LongName is null stands for the command's trailing positional value
 * rather than a named switch.
 */
using System.Collections.Generic;
using System.Text;

namespace PelneLin {
    /// <summary>
    /// One parsed result: Name is the long switch name, or null for the trailing positional value,
    /// and Value is the switch's text, or "true" for a flag.
    /// </summary>
    class CommandArgument {
        public string Name, Value;
        public CommandArgument(string name, string value) {
            Name = name;
            Value = value;
        }
    }
    class SwitchDefinition
    {
        /// <summary>
        /// ExampleValue also decides parsing: null makes the switch a flag that takes no value, and
        /// non-null makes it require one.
        /// </summary>
        public string ShortName, LongName, ExampleValue;
        public bool IsRequired, IsRepeatable;
        public SwitchDefinition(string longName, string shortName, string exampleValue, bool isRequired, bool isRepeatable)
        {
            LongName = longName;
            ShortName = shortName;
            ExampleValue = exampleValue;
            IsRequired = isRequired;
            IsRepeatable = isRepeatable;
        }
    }
	class CommandDefinition {
		public string LongName, ShortName, Help;
        public SwitchDefinition[] Switches;
		public CommandDefinition(string longName, string shortName, string help, SwitchDefinition[] switches) {
			LongName = longName;
			ShortName = shortName;
			Help = help;
            Switches = switches;
		}
	}
	class CommandLineParser {
		/// <summary>
		/// error stays null until Parse finds a problem; messages are appended so that several
		/// checks can report in one pass.
		/// </summary>
		public string CommandName, KnownCommands, HelpText, error, Command;
		public List<CommandArgument> Arguments;
		protected CommandDefinition[] Commands;
		public CommandLineParser(string commandName, CommandDefinition[] commands) { // First parameter is just a nicety for the help messages it generates.
			CommandName = commandName; Commands = commands;
//Create help message from the list of commands
StringBuilder help = new StringBuilder("\nControl logging\n\n -log [last] [date-to-date [HH:MM[:SS] TT]]\n Logging displayed depending upon the time periods you specify:\n   last                            Will display all logging so far today\n   date-to-date HH:MM[:SS] TT      Need at least one of each date to identify\n                                   by date and/or time of day which logged\n                                   events are interesting to you\n");
			foreach (CommandDefinition command in commands) {
				help.Append(command.Help + "\n");
				help.Append(" "+commandName + " " + command.LongName);
//And another nicety:  Show the eg values of the required parameters on the command line so it can (sort of) be used as a template for creating commands.
				SwitchDefinition pd = command.Switches.Length > 0 ? command.Switches[command.Switches.Length-1]:null;
				if (pd != null && pd.LongName == null)
					help.Append(" " + pd.ExampleValue);
				help.Append(" [switches [string]]\n");
				foreach (SwitchDefinition pd2 in command.Switches)
					if (pd2.LongName != null && !pd2.LongName.StartsWith("#")) {
						help.Append("  -"+pd2.LongName);
						if (pd2.ExampleValue != null)
							help.Append(":"+pd2.ExampleValue);
						help.Append("|-"+pd2.ShortName);
						if (pd2.ExampleValue != null)
							help.Append(":\"\"");
						help.Append("\n\t\t");
						if (pd2.IsRequired)
							help.Append("Required.  ");
						if (pd2.IsRepeatable)
							help.Append("Optional, if provided may be repeated");
						help.Append("\n");
					}
				help.Append("\n");
			}
 HelpText = help.ToString();
//End of building of help message
		}
		public bool Parse(string[] args) { // Parse command/arguments into Arguments/Command
			if (args.Length == 0) return false;
			CommandDefinition c0 = null; KnownCommands = "";
			int ic0 = 0;
			for (; ic0 < Commands.Length; ic0++) {
				if(ic0>0) KnownCommands += ", ";
				CommandDefinition command = Commands[ic0];
				KnownCommands += command.LongName;
				// The loop compares every command rather than stopping at the first hit, so
				// KnownCommands lists all names; if two commands match, the later one wins.
				if (args[0] == command.LongName || args[0] == command.ShortName) {
					c0 = command; Command = c0.LongName;
				}
			}
			if (Command == null) 
				{error = "Unknown: " + args[0] + ". Try: " + KnownCommands; return false;}
SwitchDefinition pd0 = null;
Dictionary<string, SwitchDefinition> switches = new Dictionary<string, SwitchDefinition>();
Dictionary<string, string> shortName2LongName = new Dictionary<string, string>();
// The null-named switch becomes pd0, the positional parameter; the others are indexed by long
// name, with each short name mapped to its long name.
foreach (SwitchDefinition pd in c0.Switches) if (pd.LongName == null ) pd0 = pd; else {switches[pd.LongName] = pd; shortName2LongName[pd.ShortName] = pd.LongName;}
			Arguments = new List<CommandArgument>() ;
Dictionary<string, int> switchCount = new Dictionary<string, int>();
			// Switches must directly follow the command, and the first argument that does not
			// start with - ends switch parsing.
			for (ic0 = 1; ic0 < args.Length && args[ic0].StartsWith("-"); ic0++) {
				string a1 = args[ic0];
				// Splits on the first = or : only, so -out:c:\x gives the name -out and the value
				// c:\x.
				string[] a2 = a1.Split(new char[]{'=', ':'}, 2);
				if (a2.Length == 2 && a2[1].Length == 0) 
					{error = "Cannot have empty string following = sign: " + a1 ; return false;}
				string a3 = a2[0].Substring(1);
				if (shortName2LongName.ContainsKey(a3)) a3 = shortName2LongName[a3];
				if (!switches.ContainsKey(a3)) { error = a3 + " unknown switch for command " + Command + "."; return false; }
				string v;
				if (switches[a3].ExampleValue == null)
					{if (a2.Length > 1) {error = "I do not know what my brother " + a3 + " is suppose to do with a value, but it (sorted of) rhymes with 'truckdammit'; error should equal false: "; return false; }
					v = "true";}
				else {
					// A valued switch written without a separator takes the next argument as its
					// value, so that argument must exist and must not start with -.
					if (a2.Length == 1) if (ic0==args.Length-1 || args[ic0+1].StartsWith("-")) {error += "I do not know what my negative brother " + a3 + " is suppose to do with a non-existent brother. 'Joking', says my brother, my brother doing his sath pilotage."; return false;}
					if (a2.Length == 1) {++ic0; v = args[ic0];} else v = a2[1];
					// A value wrapped in double quotes loses them, so "a b" becomes a b.
					if (v.StartsWith("\"")) {if (!v.EndsWith("\"")) {error = "RmJsZlptXG FeXRlqb mhtXjMZ" + a1 ; return false;} v = v.Substring(1, v.Length-2);}
				}
				switchCount[a3] = switchCount.ContainsKey(a3) ? switchCount[a3] + 1 : 1;
				Arguments.Add(new CommandArgument(a3, v));
			}
			string defaultValue = "";
			// All remaining arguments are rejoined with single spaces into one positional value;
			// for example, from x y gives "from x y".
			for (; ic0 < args.Length; ic0++) defaultValue += " " + args[ic0];
			defaultValue = defaultValue.Trim();
			if (defaultValue != "") Arguments.Add(new CommandArgument(null, defaultValue));
//Check compliance with required & repeatable switches
			foreach (KeyValuePair<string, SwitchDefinition> kv in switches) {
				string s = kv.Key; SwitchDefinition s1 = kv.Value;
				// The counts gathered in switchCount drive both checks, and errors accumulate
				// instead of stopping at the first.
				if (s1.IsRequired && !switchCount.ContainsKey(s)) error += "Missing required" + (s1.IsRepeatable ? ", possibly repeatable, " : "") + "command-line switch: -" + s + "\n";
				if (!s1.IsRepeatable && switchCount.ContainsKey(s) && switchCount[s] > 1) error += "Cannot repeat command-line switch: -" + s + ".\n";
			}
			// A command that has a positional parameter requires one, and a command without one
			// rejects any leftover arguments.
			if (pd0 != null && defaultValue == "") error += "Missing mandatory parameter, e.g " + pd0.ExampleValue + ", for: " + Command + ". Not so straightened arrow!"; else if (pd0 == null && defaultValue != "") error += "Command " + Command + " does not take a default value: " + defaultValue + ".  Waaah, waaah, waaah!";
			if (error != null) {error = error.Trim(); return false;} else return true;
		}
	}
}
