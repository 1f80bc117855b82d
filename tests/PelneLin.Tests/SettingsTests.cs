/*
 * Tests of saved settings and licensing: a solution's index entry and the phrase flag across save
 * and load, refusal of a bad licence key, the trial countdown in the registry, the About dialog
 * once the add-in has started, refusal of empty inclusions, a crash report sent over HTTP to a
 * local helper process, and closed dialogs being collected. Each test that changes saved settings
 * puts them back and saves again. Reflection reaches the dialogs' private fields and handlers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PelneLin;
using Xunit;

namespace PelneLin.Tests
{
	public class SettingsTests
	{
		static object field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		[Fact]
		public void SolutionIndexSurvivesSaveAndLoad()
		{
			// The solution is keyed by the path as passed through Misc.lpathname_x.
			string solution = Misc.lpathname_x(Path.Combine(Path.GetTempPath(), "app.sln"));
			Settings.Load();
			Settings.solutions[solution] = new SolutionIndex("/indexes/app", false, "c:\\src", "/src");
			Settings.isPhrase = false;
			Settings.Save();
			// The entries are cleared in memory and isPhrase is flipped, so the values checked
			// after Load must come from storage; "/src" was the fourth constructor argument.
			Settings.solutions.Clear();
			Settings.isPhrase = true;
			Settings.Load();
			SolutionIndex read = Settings.solutions[solution];
			Assert.Equal("/indexes/app", read.indexPathname);
			Assert.False(read.isReadOnly);
			Assert.Equal("/src", read.resultsPrefix);
			Assert.False(Settings.isPhrase);
			Settings.solutions.Remove(solution);
			Settings.isPhrase = true;
			Settings.Save();
		}

		[Fact]
		public void BadLicenceKeyIsRefusedWithTheDecodersMessage()
		{
			string name, serial, expected;
			// Decode's message for a bad key is kept in expected, and the dialog must hold the
			// same text as its pending problem.
			Assert.False(Code_Decoder.Decode("not a key", out name, out serial, out expected));
			using (CachePathDialog dialog = new CachePathDialog())
			{
				((TextBox)field(dialog, "cachePathTextBox")).Text = "not a key";
				// The dialog checks the key as the text changes, showing (Unknown) for both values
				// without any button being pressed.
				Assert.Equal("(Unknown)", ((Label)field(dialog, "firstValueLabel")).Text);
				Assert.Equal("(Unknown)", ((Label)field(dialog, "secondValueLabel")).Text);
				Assert.Equal(expected, field(dialog, "pendingProblem"));
			}
			// The refused key is still saved, while the licence stays inactive with the trial
			// label; the key is then cleared and saved.
			Settings.Load();
			Assert.Equal("not a key", Settings.key);
			Assert.False(Settings.isActivated);
			Assert.Equal("(Trial license)", Settings.licensedTo);
			Settings.key = "";
			Settings.Save();
		}

		/// <summary>
		/// Writes the registry value CheckTrial reads: the day count times a fixed factor, "f",
		/// then the ticks of the last counted day. It also sets the cached count to 999, which each
		/// check overwrites.
		/// </summary>
		static void setTrial(int days, DateTime lastDay)
		{
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion", "{0347cc05-6845-477c-be00-a2d46c2eb736}",
				(days * 1979).ToString() + "f" + lastDay.Ticks.ToString());
			Settings.trialDaysLeft = 999;
		}

		[Fact]
		public void TrialCountsDownRemindsAndExpires()
		{
			using (ModalForms forms = new ModalForms())
			{
				// The last counted day is yesterday, so the first check takes 12 down to 11; a
				// second check on the same day leaves it, and no reminder appears.
				setTrial(12, DateTime.Now.AddDays(-1));
				Assert.True(Settings.CheckTrial(true));
				Assert.Equal(11, Settings.trialDaysLeft);
				Assert.True(Settings.CheckTrial(true));	// same day: no count
				Assert.Equal(11, Settings.trialDaysLeft);
				Assert.Empty(forms.seen);

				// Going from 11 to 10 brings the first reminder, and the count is read back from
				// the registry.
				setTrial(11, DateTime.Now.AddDays(-1));
				Assert.True(Settings.CheckTrial(true));
				Assert.Equal(10, Settings.trialDaysLeft);
				Assert.Equal(new[] { "TrialReminder: Entrian Source Search" }, forms.seen.ToArray());
				Settings.trialDaysLeft = 999;
				Assert.True(Settings.CheckTrial(true));	// read back from the registry
				Assert.Equal(10, Settings.trialDaysLeft);

				// Going from 1 to 0 ends the trial: CheckTrial returns false and a second reminder
				// is recorded.
				setTrial(1, DateTime.Now.AddDays(-1));
				Assert.False(Settings.CheckTrial(true));
				Assert.Equal(0, Settings.trialDaysLeft);
				Assert.Equal(new[] { "TrialReminder: Entrian Source Search", "TrialReminder: Entrian Source Search" }, forms.seen.ToArray());
			}
		}

		// About shows the licence, the help and, once the add-in has started, its log.
		[Fact]
		public void AboutShowsLicenceHelpAndLog()
		{
			Array custom = new object[0];
			Addin addin = new Addin();
			// The add-in is connected at startup, and creating its tool window writes the log line
			// that About then shows; the add-in is disconnected before the dialogs are disposed.
			addin.OnConnection(new VisualStudioStandIn.Dte().AsDTE2(), Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom);
			using (Control window = addin.onToolWindowCreate1())	// logs "SearchForm being created."
			using (About about = new About())
			{
				Assert.StartsWith("Entrian Source Search licence agreement", ((TextBox)field(about, "licenseTextBox")).Text);
				Assert.Contains("ext:cpp", ((Label)field(about, "helpLabel")).Text);
				Assert.NotNull(about.Icon);
				// The log line begins with an hh:mm:ss time.
				Assert.Matches(@"\d\d:\d\d:\d\d SearchForm being created\.", ((TextBox)field(about, "logTextBox")).Text);
				addin.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			}
		}

		[Fact]
		public void OptionsRefuseEmptyInclusions()
		{
			using (ModalForms forms = new ModalForms())
			using (IndexingOptions options = new IndexingOptions(false))
			{
				options.tbIndexPaths.Text = "";
				options.DialogResult = DialogResult.OK;
				// DialogResult is set to OK before OnOk is called directly, so the refusal must be
				// seen resetting it to None.
				typeof(IndexingOptions).GetMethod("OnOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(options, new object[] { null, EventArgs.Empty });
				Assert.Equal(DialogResult.None, options.DialogResult);
				Assert.Contains("You have no inclusions, so nothing would be indexed.", string.Join("\n", forms.seen));
			}
		}

		// The crash report's Send posts to the address in the settings; the stand-in crash-report server there files it.
		[Fact]
		public void CrashReportIsSentToTheAddressInTheSettings()
		{
			// Port 0 lets the system choose a free port; the listener is stopped so the helper
			// process can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			string address = Settings.crashReportAddress;
			// The helper runs under mono with the port and output file as arguments; reading its
			// first output line waits until it has started.
			Process server = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(CrashReportServer.Program).Assembly.Location + "\" " + port + " \"" + file + "\"")
				{ UseShellExecute = false, RedirectStandardOutput = true });
			try
			{
				Assert.EndsWith(file, server.StandardOutput.ReadLine());
				Exception crash;
				// The exception is thrown and caught so it carries a stack trace into the dump.
				try { throw new DivideByZeroException("crash for the report"); } catch (Exception e) { crash = e; }
				string dump;
				using (ModalForms forms = new ModalForms())
				using (CrashDialog report = (CrashDialog)Activator.CreateInstance(typeof(CrashDialog), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { crash, new StackTrace(), "main" }, null))
				{
					// The address is set after the dialog is built, so Send must read it from the
					// settings when it sends.
					Settings.crashReportAddress = "http://localhost:" + port + "/";
					((TextBox)field(report, "emailTextBox")).Text = "user@example.com";
					dump = report.errorDetailsTextBox.Text;
					typeof(CrashDialog).GetMethod("OnSendClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(report, new object[] { null, EventArgs.Empty });
					Assert.Equal(new[] { "MessageBoxForm: Crash report received" }, forms.seen.ToArray());
				}
				string filed = File.ReadAllText(file);
				Assert.Contains("crash for the report", dump);
				// The filed record holds the email, "(none)" for empty comments, and the whole
				// dump shown in the dialog, separated by newlines.
				Assert.Contains("email: user@example.com\ncomments: (none)\ndump: " + dump + "\n", filed);
			}
			finally
			{
				// The helper is killed, its file deleted, and the saved address restored even if
				// an assert fails.
				server.Kill();
				File.Delete(file);
				Settings.crashReportAddress = address;
				Settings.Save();
			}
		}

		// Under Mono a closed dialog left to the collector, with the message box it owned, must not end the process.
		[Fact]
		public void ClosedDialogsSurviveTheCollector()
		{
			using (ModalForms forms = new ModalForms())
			{
				// Each dialog refuses empty inclusions, which opens a message box that gets
				// recorded, and is then closed without being disposed.
				forms.answers[typeof(IndexingOptions)] = dialog =>
				{
					((IndexingOptions)dialog).tbIndexPaths.Text = "";
					typeof(IndexingOptions).GetMethod("OnOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
					dialog.Close();
				};
				// Six rounds give six Cancel results and six recorded message boxes.
				for (int i = 0; i < 6; i++) Assert.Equal(DialogResult.Cancel, Misc.lShowDialog(new IndexingOptions(false)));
				Assert.Equal(6, forms.seen.Count);
			}
			// The collection and pending finalizers run here, while the test is still going, so
			// finalizing the undisposed dialogs happens inside it.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}
}
