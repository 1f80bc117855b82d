/*
 * Shows unhandled exceptions in a modal report dialog and can switch reporting off. ReportFatal
 * and ReportNonFatal go through Report, which returns early when Disabled is set and drops a
 * disposed searchForm. It then runs ShowReport on searchForm's thread via Invoke, or directly when
 * there is no form. ShowReport offers a retry/disable prompt for some I/O errors and otherwise
 * opens the full dialog, whose buttons post the report or call Disable. The static Disabled flag,
 * searchForm and disableTimer are shared by all these paths, and WarnIfDisabled lets the user turn
 * reporting back on.
 */
using PelneLin.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Web;

using Lucene.Net.Store;

namespace PelneLin
{
	internal class CrashDialog : FormWithSensibleFont
	{
		/// <summary>
		/// While true, Report returns false at once. Disable sets it, and WarnIfDisabled can clear
		/// it.
		/// </summary>
		public static bool Disabled = false;

		/// <summary>
		/// Matches ShowReport so that Report can hand it to Control.Invoke and cast the boxed bool
		/// result.
		/// </summary>
		private delegate bool ReportExceptionDelegate(Exception e, StackTrace parentStack, string crashingThreadName, bool isFatal);

		/// <summary>
		/// Created by the first Disable call and reused after that. Each tick stops it, so the
		/// deferred work runs once per Start.
		/// </summary>
		private static Timer disableTimer;
		private static SearchForm searchForm;

		private System.Windows.Forms.Label introLabel;
		private System.Windows.Forms.Label explanationLabel;
		private System.Windows.Forms.LinkLabel contactLinkLabel;
		private System.Windows.Forms.Label contactLabel;
		private System.Windows.Forms.Button copyButton;
		private System.Windows.Forms.Button sendButton;
		private System.Windows.Forms.Label headingLabel;
		private System.Windows.Forms.Label errorIconLabel;
		public System.Windows.Forms.TextBox errorDetailsTextBox;
		private System.Windows.Forms.CheckBox disableCheckBox;
		private System.Windows.Forms.Button dontSendButton;
		private System.Windows.Forms.Label privacyLabel;
		private System.Windows.Forms.Label thanksLabel;
		private System.Windows.Forms.TextBox emailTextBox;
		private System.Windows.Forms.Label emailLabel;
		private System.Windows.Forms.PictureBox logoPictureBox;
		private System.Windows.Forms.TextBox actionsTextBox;
		private System.Windows.Forms.Label actionsLabel;
		private System.ComponentModel.IContainer components;

		[DllImport("shell32.dll", EntryPoint = "ShellExecuteA")]
			public static extern IntPtr ShellExecuteA(IntPtr hwnd, string operation, string file, string paramaters, string directory, int showCmd);

		/// <summary>
		/// Returns false straight away while reporting is enabled. When it is disabled,
		/// StayDisabled only shows a notice and returns true; any other choice asks Yes/No, and No
		/// keeps Disabled set and returns true. On Yes it calls Addin_PretendSolutionOpened; if
		/// that throws, the exception is reported and Disabled is set again, giving true. Otherwise
		/// the result is true only for JustReEnable.
		/// </summary>
		public static bool WarnIfDisabled(ReEnableChoice onWarning)
		{
			if (Disabled)
			{
				string warning = StringDecoder.Decode("Pmd ta2JaZxlMaG 5 rXF4ZTF5 aa1 xh GW J sGV 1ibF pbZ V5d GV9oZWV ocGJnY Bla Zx lu Z1 5xaV5cb V5dGV5xXF5pbWJoZycGAwYD");

				if (onWarning == ReEnableChoice.StayDisabled)
				{
					MessageBox.Show(warning + StringDecoder.Decode("TWg Z a 14mXmdaW2 VeGWJtJRlubF4ZbWFeGRtGaGteGSgZPm d aW2VeGUxobm tcXhl MX lpr X GEnJy cbGVxoZmZaZ10n"),
						StringDecoder.Decode("Pmdta2JaZxlM aG5rXF4Z TF5aa1xh"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					Disabled = MessageBox.Show(warning + StringDecoder.Decode("UGhuZV0ZcmhuGWViZF4ZbWgZa14mXmd aW2VeGWJtOA.."),
						StringDecoder.Decode("S14mXmdaW2Ve GT5nbWtiWmcZTG hua1xeGU xeWmtcYTg."), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
				}

				if (!Disabled)
				{
					try
					{
						searchForm.Addin_PretendSolutionOpened();
					}
					catch (Exception ex)
					{
						// This runs while Disabled is still false, because Report would return
						// without showing anything once the flag is set again.
						ReportFatal(ex); // Giving users a chance to send in exceptions
						Disabled = true;
					}

					if (!Disabled)
					{
						return onWarning == ReEnableChoice.JustReEnable;
					}

					return true;
				}
			}

			return Disabled;
		}

		/// <summary>
		/// Report and OnDisableTimerTick check for null, but WarnIfDisabled calls through this
		/// field directly.
		/// </summary>
		public static void SetSearchForm(SearchForm window)
		{
			searchForm = window;
		}

		/// <summary>
		/// The fatal flag only changes the dialog: its disable checkbox is forced on and locked.
		/// </summary>
		public static bool ReportFatal(Exception e)
		{
			return Report(e, true);
		}

		public static bool ReportNonFatal(Exception e)
		{
			return Report(e, false);
		}

		/// <summary>
		/// Returns true only when ShowReport does, which happens when the user picks Retry on the
		/// index-error form; every other path returns false. Any exception in here, including one
		/// from Invoke, ends at the final Disable call.
		/// </summary>
		private static bool Report(Exception e, bool isFatal)
		{
			if (Disabled)
			{
				// The user has asked us not to report errors right now.

				return false;
			}
			try
			{
				// One exception type whose message contains a fixed marker is ignored without
				// showing anything or disabling.
				if (e.GetType().Name == StringDecoder.Decode("PnF t Xmt nWmU,cVxea W1iaGc.") && e.Message.Contains(StringDecoder.Decode("Q D 1CJA..")))
				{
					return false;
				}

				if (searchForm != null)
				{
					if (searchForm.IsDisposed)
					{
						searchForm = null;
					}
				}

				string crashingThreadName = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
				// Captured on the reporting thread before Invoke switches threads. The 3 skipped
				// frames are Report, its public wrapper and that wrapper's caller.
				StackTrace parentStack = new StackTrace(3, true);

				if (searchForm != null)
				{
					ReportExceptionDelegate del = ShowReport;

					// Invoke blocks until ShowReport returns on the thread that owns searchForm,
					// so the dialogs are created there even when a worker thread failed.
					return (bool)searchForm.Invoke(del, new object[] { e, parentStack, crashingThreadName, isFatal });
				}
				else
				{
					return ShowReport(e, parentStack, crashingThreadName, isFatal);
				}
			}
			catch (Exception)
			{
				// Sys error - disable
			}

			// An error in this method will end up here, so make sure we are disabled at the end
		   
			Disable(); 
			return false;
		}

		/// <summary>
		/// Uses a stack trace stored in e.Data under a fixed key when there is one, else
		/// e.StackTrace. If that text contains a marker and e is an IOException or
		/// DirectoryNotFoundException, an IndexExceptionForm comes first. Its Retry returns true,
		/// its Disable turns reporting off and returns false, and any other result falls through to
		/// the full dialog.
		/// </summary>
		public static bool ShowReport(Exception e, StackTrace parentStack, string crashingThreadName, bool isFatal)
		{
			string stackTrace = e.Data.Contains(StringDecoder.Decode("X GhmJ15nbWtiWmcnXGtabGFdbmZp")) ? (string)e.Data[StringDecoder.Decode("XGhmJ 15nbW tiWmcnX G t abGFdbmZp")] : e.StackTrace;

			if (stackTrace.Contains(StringDecoder.Decode("RW5cX md eJ0debSc.")))
			{
				if (e is System.IO.IOException || e is DirectoryNotFoundException)
				{
					IndexExceptionForm efo = new IndexExceptionForm();

					efo.errorDetailsTextBox.Text = e.GetType().Name + StringDecoder.Decode("M xk.") + e.Message;
					Misc.lShowDialog(efo);

					if (efo.result == IndexExceptionFormResult.IEFR_Retry)
					{
						return true; // Retry aborted request
					}
					else if (efo.result == IndexExceptionFormResult.IEFR_Disable)
					{
						Disable();

						return false; // Finish aborted request
					}
				}
			}

			// The full dialog always leads to false. The user's choice takes effect through
			// Disable, not through the return value.
			CrashDialog form = new CrashDialog(e, parentStack, crashingThreadName);

			if (isFatal)
			{
				// With the box locked on, leaving through Don't Send, or through Send after an
				// accepted reply, turns reporting off.
				form.disableCheckBox.Checked = true;
				form.disableCheckBox.Enabled = false;
				form.disableCheckBox.Text = StringDecoder.Decode("Pmdta2JaZxlM aG5rXF4ZTF5aa1xhGXBiZWUZ Z 2hwGVteGV1 i bFpbZV5dGV 9oaxltY WJsGWxebGxiaGcZIVteXFpubF4ZbWFeG Vx rWmxhGXBabBl aGV9 abVplGWhnXiI.");
			}

			Misc.lShowDialog(form); 

			return false;
		}

		/// <summary>
		/// Only the first call while enabled starts the timer; later calls return early. The
		/// handler is attached only when the timer is created, so restarting it never runs the tick
		/// handler twice.
		/// </summary>
		private static void Disable()
		{
			if (Disabled)
			{
				return;
			}

			Disabled = true;

			if (disableTimer == null)
			{
				disableTimer = new Timer();
				disableTimer.Tick += new EventHandler(OnDisableTimerTick);
				disableTimer.Interval = 250;
			}

			disableTimer.Start(); // Since this may run while we're still in the middle of the erroring GUI command, we defer this to a moment when all is relatively calm
		}

		private static void OnDisableTimerTick(object sender, EventArgs ev)
		{
			try
			{
				// Stopping first makes each Start fire once. Exceptions from closing are swallowed
				// so that they do not spread from the timer tick.
				disableTimer.Stop();

				if (searchForm != null)
				{
					searchForm.Addin_CloseAnyOpenStuff();
				}
			}
			catch (Exception)
			{
				// Don't worry
			}
		}

		/// <summary>
		/// Each text box height is capped so it ends at least 10 pixels above the control below it.
		/// The details come from a prebuilt report in e.Data when present, otherwise from
		/// Misc.lExceptionReport with the thread name, parent stack and version description.
		/// </summary>
		protected CrashDialog(Exception e, System.Diagnostics.StackTrace parentStack, string crashingThreadName)
		{
			InitializeComponent();

			this.errorDetailsTextBox.Height = Math.Min(this.errorDetailsTextBox.Height, this.actionsLabel.Top - this.errorDetailsTextBox.Top - 10);    // Some users have lower-resolution screens, so take precautions
			this.actionsTextBox.Height = Math.Min(this.actionsTextBox.Height, this.emailLabel.Top - this.actionsTextBox.Top - 10);

			this.emailTextBox.Text = Settings.crashEmail; // We use this field to remember the email address they entered                       

			string msg;
			if (e.Data.Contains(StringDecoder.Decode("XG hmJ 15nbWti Wmcn XGtabGFdbmZp")))
			{
				msg = (string)e.Data[StringDecoder.Decode("XGhmJ15nbWt iWmcnX GtabG FdbmZp")];
			}
			else
			{
				msg = Misc.lExceptionReport(this, crashingThreadName, e, parentStack, StringDecoder.Decode("PG5 ra15nbRle X W JtaGszGQ..") + Misc.lVersionDescription());
			}

			this.errorDetailsTextBox.Text = msg.Replace(StringDecoder.Decode("Bg.."), "").Replace(StringDecoder.Decode("Aw.."), StringDecoder.Decode("B gM."));
		}

		/// <summary>
		/// Posts the details, email and actions text as form fields, encoded in code page 1252, to
		/// Settings.crashReportAddress with an 18-second timeout, then shows the server's reply.
		/// Only a reply starting with a fixed prefix closes the dialog, and it also disables
		/// reporting if the box is ticked. Any other reply leaves the dialog open for another try.
		/// </summary>
		private void OnSendClick(object sender, EventArgs ev)
		{
			sendButton.Text = StringDecoder.Decode("TF5nXWJnY CcnJw..");
			sendButton.Refresh();

			try
			{
				// An empty field is sent as a placeholder value instead of an empty string.
				String email = (emailTextBox.Text == "") ? StringDecoder.Decode("I WdoZ14i") : emailTextBox.Text;
				String browser = (actionsTextBox.Text == "") ? StringDecoder.Decode("IWdoZ 14i") : actionsTextBox.Text;
				// URL-encoding each value keeps characters such as & or = in the report from
				// splitting the fields.
				String postData = StringDecoder.Decode("X W5maTY.") + HttpUtility.UrlEncode(errorDetailsTextBox.Text);
				postData += StringDecoder.Decode("H 15mWmJl Ng..") + HttpUtility.UrlEncode(email);
				postData += StringDecoder.Decode("H1x o ZmZeZ2 1sNg..") + HttpUtility.UrlEncode(browser);

				byte[] requestBytes = Encoding.GetEncoding(1252).GetBytes(postData);

				HttpWebRequest r = (HttpWebRequest)WebRequest.Create(Settings.crashReportAddress);
				r.Method = StringDecoder.Decode("SUhMT Q..");
				r.Timeout = 18000; // 18 seconds
				r.ContentType = StringDecoder.Decode("Wml pZWJcWm1i aGc ocS ZwcH A mX 2hrZi Zua2VeZ1xoXV5d");
				// The length is the encoded byte count; code page 1252 uses one byte per
				// character, so it equals postData.Length.
				r.ContentLength = requestBytes.Length;

				Stream requestStream = r.GetRequestStream();
				requestStream.Write(requestBytes, 0, requestBytes.Length);
				requestStream.Close();

				HttpWebResponse resp = (HttpWebResponse)r.GetResponse();
				Encoding responseEncoding = Encoding.GetEncoding(1252);
				StreamReader responseStream = new StreamReader(resp.GetResponseStream(), responseEncoding);
				string responseText = responseStream.ReadToEnd();
				resp.Close();
				responseStream.Close();

				MessageBox.Show(responseText, Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				if (responseText.StartsWith(StringDecoder.Decode("P G ta b GEZa15 paGttG Wt eXF5ib15d")))
				{
					if (disableCheckBox.Checked)
					{
						Disable();
					}

					Close();
				}
			}
			catch (WebException)
			{
				// Annoying
				MessageBox.Show(StringDecoder.Decode("TW Fea14ZcFps GVoZaWtoW2VeZhlsXmddYmdgGW1hX hlca1psYRlrXml oa20 ZJhlcaG5lX Rly aG4Za WV eWmxeG V5mW mJlGW1hXhlca 1psYRl rXmloa 20ZYm dsbV5aXSUZWmddGW1hXmcZXGV iXGQZGz 1 oZyBtGWx eZ10bOBkZTWFaZ2RsGg.."), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

			// The email is saved whether or not sending worked, so the next dialog starts with it
			// filled in; save failures are ignored.
			try
			{
				Settings.crashEmail = this.emailTextBox.Text; // We use this field to remember the email address they entered
				Settings.Save();
			}
			catch (Exception)
			{
				// No probs
			}
		}

		/// <summary>
		/// Closes without sending; the checkbox decides whether reporting is switched off.
		/// </summary>
		private void OnDontSendClick(object sender, EventArgs e)
		{
			if (disableCheckBox.Checked)
			{
				Disable();
			}

			Close();
		}

		/// <summary>
		/// The trimmed email is added after a separator only when one was entered.
		/// </summary>
		private void OnCopyClick(object sender, EventArgs e)
		{
			string n = errorDetailsTextBox.Text;
			if (this.emailTextBox.Text.Trim() != "") n = n + StringDecoder.Decode("Bg M,ZlpiZTMZ") + this.emailTextBox.Text.Trim();
			Clipboard.SetText(n);
		}

		/// <summary>
		/// Places the link's own text inside a fixed URI and opens the result through the shell.
		/// </summary>
		private void OnLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel label = (LinkLabel)sender;
			string uri = StringDecoder.Decode("Zlpi ZW1oMw..") + label.Text + StringDecoder.Decode("O GxuW2Ne XG02P mdta2 Ja Zx4rKUxob mtc Xh4 rK UxeWmtcYR4rKVxrW mx hH1toXXI2QWI l HildHilaHildHi laP m dta2JaZ x4rKUx obmtc Xh4rKUx eWmtcYR4rKW FabB 4r KWNubG0eKy l c a1psYV5dMx 4pXR4 p Wh4pXR4pWj Y2N h4rKU llXl p sXh4rKWlabG1eHispbWFeH ispXGtabGEeKyldbm ZpHispYV5rXiUeKV0eKVo ZGRkZcGJtYR4 rKVpnc h4rKWZ oa14 eK yl iZ1 9oa2ZabWJoZx4rKW1hWm0eKylmYmBhbR4rKWFeZWknHispNjY2HildHila");
			ShellExecuteA(IntPtr.Zero, StringDecoder.Decode("a Gl eZw.."), uri, "", "", 4);
		}

		private void OnFormLoad(object sender, System.EventArgs e)
		{
			// Puts the caret at the start with nothing selected, so the long report is not shown
			// highlighted when the form opens.
			this.errorDetailsTextBox.SelectionStart = 0;
			this.errorDetailsTextBox.SelectionLength = 0;
		}

		private void OnFormPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Misc.paintBackground(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The details box is anchored on all four sides, so it grows with the form. The buttons,
		/// checkbox, email and actions controls stay fixed to the bottom edge. The constructor's
		/// height caps depend on these starting positions.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager r = new System.ComponentModel.ComponentResourceManager(typeof(CrashDialog));

			this.introLabel = new System.Windows.Forms.Label();
			this.explanationLabel = new System.Windows.Forms.Label();
			this.contactLinkLabel = new System.Windows.Forms.LinkLabel();
			this.contactLabel = new System.Windows.Forms.Label();
			this.errorDetailsTextBox = new System.Windows.Forms.TextBox();
			this.copyButton = new System.Windows.Forms.Button();
			this.sendButton = new System.Windows.Forms.Button();
			this.headingLabel = new System.Windows.Forms.Label();
			this.errorIconLabel = new System.Windows.Forms.Label();
			this.disableCheckBox = new System.Windows.Forms.CheckBox();
			this.dontSendButton = new System.Windows.Forms.Button();
			this.privacyLabel = new System.Windows.Forms.Label();
			this.thanksLabel = new System.Windows.Forms.Label();
			this.emailTextBox = new System.Windows.Forms.TextBox();
			this.emailLabel = new System.Windows.Forms.Label();
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.actionsTextBox = new System.Windows.Forms.TextBox();
			this.actionsLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.SuspendLayout();
			//
			// introLabel
			//
			this.introLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.introLabel.BackColor = System.Drawing.Color.Transparent;
			this.introLabel.Location = new System.Drawing.Point(114, 44);
			this.introLabel.MinimumSize = new System.Drawing.Size(525, 0);
			this.introLabel.Name = StringDecoder.Decode("Xn FpZ VpnWm1iaGc.");
			this.introLabel.Size = new System.Drawing.Size(541, 21);
			this.introLabel.TabIndex = 3;
			this.introLabel.Text = StringDecoder.Decode("Pmdta2 JaZxlMaG5rXF4ZTF5aa1xhGWFabBlc a1psY V 5dJ xkZIT1oZyBtGXBoa2 tyGSYZ T2Js blplG U x tbl1iaBlibBlsbWJlZRlIRCci");
			//
			// explanationLabel
			//
			this.explanationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.explanationLabel.BackColor = System.Drawing.Color.Transparent;
			this.explanationLabel.Location = new System.Drawing.Point(114, 67);
			this.explanationLabel.Name = StringDecoder.Decode("aW V eWmxe PmZaYmUq");
			this.explanationLabel.Size = new System.Drawing.Size(538, 17);
			this.explanationLabel.TabIndex = 4;
			this.explanationLabel.Text = StringDecoder.Decode("O 15laHAZ YmwZ Whlca1ps YR ldbmZpGWxh aHBiZ 2AZcGFea14ZbWFeGVxrWmxhGWFaa WleZ1 5dJxkZQl8 Zcmh u GVxob mV d GWxeZ10ZYm 0ZbWgZbmwZW3IZXGViXGRiZ2A.");
			//
			// contactLinkLabel
			//
			this.contactLinkLabel.BackColor = System.Drawing.Color.Transparent;
			this.contactLinkLabel.Location = new System.Drawing.Point(233, 100);
			this.contactLinkLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.contactLinkLabel.Name = StringDecoder.Decode("XmZa YmVFYmdk");
			this.contactLinkLabel.Size = new System.Drawing.Size(120, 15);
			this.contactLinkLabel.TabIndex = 7;
			this.contactLinkLabel.TabStop = true;
			this.contactLinkLabel.Text = StringDecoder.Decode("XGtabGE5Xmdta2J aZ ydcaGY.");
			this.contactLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
			//
			// contactLabel
			//
			this.contactLabel.BackColor = System.Drawing.Color.Transparent;
			this.contactLabel.Location = new System.Drawing.Point(114, 100);
			this.contactLabel.Margin = new System.Windows.Forms.Padding(0);
			this.contactLabel.Name = StringDecoder.Decode("aWV eWmxePmZaYmUr");
			this.contactLabel.Size = new System.Drawing.Size(123, 15);
			this.contactLabel.TabIndex = 6;
			this.contactLabel.Text = StringDecoder.Decode("cmhuG V xo bmVdG V5m W mJl GWJtGW1oMw..");
			//
			// errorDetailsTextBox
			//
			this.errorDetailsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.errorDetailsTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.errorDetailsTextBox.HideSelection = false;
			this.errorDetailsTextBox.Location = new System.Drawing.Point(118, 125);
			this.errorDetailsTextBox.Multiline = true;
			this.errorDetailsTextBox.Name = StringDecoder.Decode("X GtabGE9bmZp");
			this.errorDetailsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.errorDetailsTextBox.Size = new System.Drawing.Size(538, 133);
			this.errorDetailsTextBox.TabIndex = 9;
			this.errorDetailsTextBox.WordWrap = false;
			//
			// copyButton
			//
			this.copyButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.copyButton.AutoSize = true;
			this.copyButton.Location = new System.Drawing.Point(114, 456);
			this.copyButton.Name = StringDecoder.Decode("XG hpc jtubW1oZw..");
			this.copyButton.Size = new System.Drawing.Size(185, 27);
			this.copyButton.TabIndex = 15;
			this.copyButton.Text = StringDecoder.Decode("HzxoaXIZXGtabGEZXW5maR ltaBlc ZWJpW2haa10.");
			this.copyButton.UseVisualStyleBackColor = true;
			this.copyButton.Click += new System.EventHandler(this.OnCopyClick);
			//
			// sendButton
			//
			this.sendButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.sendButton.Font = new System.Drawing.Font(StringDecoder.Decode("TF5gaF 4ZTkI."), 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sendButton.Location = new System.Drawing.Point(566, 456);
			this.sendButton.Name = StringDecoder.Decode("bF5nXTpnXTxlaGxeO2 5tbWhn");
			this.sendButton.Size = new System.Drawing.Size(92, 27);
			this.sendButton.TabIndex = 0;
			this.sendButton.Text = StringDecoder.Decode("TF5nXQ..");
			this.sendButton.UseVisualStyleBackColor = true;
			this.sendButton.Click += new System.EventHandler(this.OnSendClick);
			//
			// headingLabel
			//
			this.headingLabel.AutoSize = true;
			this.headingLabel.BackColor = System.Drawing.Color.Transparent;
			this.headingLabel.Font = new System.Drawing.Font(StringDecoder.Decode("TF5g aF4ZTkI."), 10F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headingLabel.Location = new System.Drawing.Point(136, 17);
			this.headingLabel.Name = StringDecoder.Decode("Y V5aXWJnYA..");
			this.headingLabel.Size = new System.Drawing.Size(57, 19);
			this.headingLabel.TabIndex = 2;
			this.headingLabel.Text = StringDecoder.Decode("SG EZR2ga");
			//
			// errorIconLabel
			//
			this.errorIconLabel.BackColor = System.Drawing.Color.Transparent;
			this.errorIconLabel.Image = global::PelneLin.Properties.Resources.error;
			this.errorIconLabel.Location = new System.Drawing.Point(114, 16);
			this.errorIconLabel.Name = StringDecoder.Decode("Yl xoZ0VaW15l");
			this.errorIconLabel.Size = new System.Drawing.Size(19, 18);
			this.errorIconLabel.TabIndex = 1;
			//
			// disableCheckBox
			//
			this.disableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.disableCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.disableCheckBox.Location = new System.Drawing.Point(117, 424);
			this.disableCheckBox.Name = StringDecoder.Decode("XmZea2B e Z1xyT G1oaT xh XlxkO2hx");
			this.disableCheckBox.Size = new System.Drawing.Size(535, 21);
			this.disableCheckBox.TabIndex = 14;
			this.disableCheckBox.Text = StringDecoder.Decode("PWJsWltl Xh k,Z21rYl pnGUxobmtcXhlMX lp rXGEZX2 hrG W1hYmw ZbF5sbG JoZxkhX GFeXG QZbWF ibBliXxl yaG4g a1 4ZYF5 tb WJnYBl r XmleWm1eXRlca1psYV5sIg..");
			this.disableCheckBox.UseVisualStyleBackColor = false;
			//
			// dontSendButton
			//
			this.dontSendButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.dontSendButton.Location = new System.Drawing.Point(451, 456);
			this.dontSendButton.Name = StringDecoder.Decode("XGVobF5 QY m1h aG5tTF5n XWJnYA..");
			this.dontSendButton.Size = new System.Drawing.Size(104, 27);
			this.dontSendButton.TabIndex = 16;
			this.dontSendButton.Text = StringDecoder.Decode("PWhnIG0Zb F 5nXQ..");
			this.dontSendButton.UseVisualStyleBackColor = true;
			this.dontSendButton.Click += new System.EventHandler(this.OnDontSendClick);
			//
			// privacyLabel
			//
			this.privacyLabel.BackColor = System.Drawing.Color.Transparent;
			this.privacyLabel.Location = new System.Drawing.Point(114, 84);
			this.privacyLabel.Name = StringDecoder.Decode("ZVp bXmUq");
			this.privacyLabel.Size = new System.Drawing.Size(540, 17);
			this.privacyLabel.TabIndex = 5;
			this.privacyLabel.Text = StringDecoder.Decode("G 0xeZ1 0 b GXBeIF0ZW 14ZZm5cYRloW2Vi YF5dGh kZQl 8Z bF5nXWJnYBl tYV4ZXGta bGE Z a1 5p aGttGV 1oXm xnIG0ZcG hrZCUZcF4gX RlbX hlvXmtyGWBrWm1eX25lGWJf");
			//
			// thanksLabel
			//
			this.thanksLabel.BackColor = System.Drawing.Color.Transparent;
			this.thanksLabel.Location = new System.Drawing.Point(352, 100);
			this.thanksLabel.Name = StringDecoder.Decode("ZVpbXmUr");
			this.thanksLabel.Size = new System.Drawing.Size(294, 15);
			this.thanksLabel.TabIndex = 8;
			this.thanksLabel.Text = StringDecoder.Decode("T WFaZ2Rs Gh k ZIVJo bh lcWmc Za15dWlxt GW1hXhlca1psYRl d bmZpGVteZWhwJyI.");
			//
			// emailTextBox
			//
			this.emailTextBox.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.emailTextBox.Location = new System.Drawing.Point(463, 387);
			this.emailTextBox.Name = StringDecoder.Decode("Xm ZaYmVN XnFtO2hx");
			this.emailTextBox.Size = new System.Drawing.Size(193, 23);
			this.emailTextBox.TabIndex = 13;
			//
			// emailLabel
			//
			this.emailLabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.emailLabel.BackColor = System.Drawing.Color.Transparent;
			this.emailLabel.Location = new System.Drawing.Point(113, 388);
			this.emailLabel.Name = StringDecoder.Decode("Z Vpb XmUs");
			this.emailLabel.Size = new System.Drawing.Size(345, 18);
			this.emailLabel.TabIndex = 12;
			this.emailLabel.Text = StringDecoder.Decode("Umh uaxl eZlpiZ Rkha GltYmhnWm UiGWxoGXBeGVxaZ xltXm VlGXJobhliXxlwXhlfYnEZb W FeGWlraFtlXmYz");
			//
			// logoPictureBox
			//
			this.logoPictureBox.Image = global::PelneLin.Properties.Resources.indexfolder_48;
			this.logoPictureBox.Location = new System.Drawing.Point(19, 14);
			this.logoPictureBox.Name = StringDecoder.Decode("a WJcbW5rXj tocSo.");
			this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
			this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.logoPictureBox.TabIndex = 17;
			this.logoPictureBox.TabStop = false;
			//
			// actionsTextBox
			//
			this.actionsTextBox.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.actionsTextBox.Location = new System.Drawing.Point(118, 296);
			this.actionsTextBox.Multiline = true;
			this.actionsTextBox.Name = StringDecoder.Decode("X Gh mZl5nbWxNXnFtO2hx");
			this.actionsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.actionsTextBox.Size = new System.Drawing.Size(538, 73);
			this.actionsTextBox.TabIndex = 11;
			//
			// actionsLabel
			//
			this.actionsLabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.actionsLabel.BackColor = System.Drawing.Color.Transparent;
			this.actionsLabel.Location = new System.Drawing.Point(114, 275);
			this.actionsLabel.Name = StringDecoder.Decode("ZVpbXmUt");
			this.actionsLabel.Size = new System.Drawing.Size(540, 18);
			this.actionsLabel.TabIndex = 10;
			this.actionsLabel.Text = StringDecoder.Decode("SWVeWmxeGW1eZWUZbmwZc GFabRlyaG4ZcF 5rXhldaG J nYB labR ltYV4 Z bWJmX hlo Xxl tY V 4Z XGtab GElGVpnXRlaZ 3JtYWJn YBleZ WxeG W1hWm0ZbF5eZmwZa15lXm9aZ20z");
			//
			// ExcepForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(675, 498);
			this.Controls.Add(this.sendButton);
			this.Controls.Add(this.dontSendButton);
			this.Controls.Add(this.copyButton);
			this.Controls.Add(this.disableCheckBox);
			this.Controls.Add(this.emailTextBox);
			this.Controls.Add(this.emailLabel);
			this.Controls.Add(this.actionsTextBox);
			this.Controls.Add(this.actionsLabel);
			this.Controls.Add(this.errorDetailsTextBox);
			this.Controls.Add(this.thanksLabel);
			this.Controls.Add(this.contactLinkLabel);
			this.Controls.Add(this.contactLabel);
			this.Controls.Add(this.privacyLabel);
			this.Controls.Add(this.explanationLabel);
			this.Controls.Add(this.introLabel);
			this.Controls.Add(this.headingLabel);
			this.Controls.Add(this.errorIconLabel);
			this.Controls.Add(this.logoPictureBox);
			this.Icon = ((System.Drawing.Icon)(r.GetObject(StringDecoder.Decode("HW1hYmwnQl xoZw.."))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(568, 409);
			this.Name = StringDecoder.Decode("PG tabGE9Ylpl aGA.");
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = StringDecoder.Decode("Pmdta2JaZxlMaG5 rX F4ZT F5 aa1xhGWF ab Blca1psYV5d");
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnFormPaint);
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
