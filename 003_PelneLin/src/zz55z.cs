/*
 * Shows an exception report dialog for an add-in and keeps a static flag saying whether the add-in
 * has been switched off. Exceptions enter through zz69z (fatal) or zz6az (non-fatal) and reach
 * HandleException. When a live SearchForm was registered through zz68z, HandleException marshals
 * the work onto that form's thread; zz6cz then shows either an IndexExceptionForm or this report
 * form. DisableAddin sets the flag and starts a short timer whose tick asks the SearchForm to
 * close whatever is open. From the dialog the user can POST the details, name and comments over
 * HTTP, copy them to the clipboard, or close it, and zz67z checks the flag and may offer to
 * re-enable.
 */
using System;
using System.Web;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using Lucene.Net.Store;

namespace PelneLin
{
	internal class zz55z : FormWithSensibleFont
	{
		/// <summary>
		/// The ShellExecute Win32 API function.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "ShellExecuteA")]
		public static extern IntPtr ShellExecuteA(IntPtr hwnd,
		                                          string operation,
												  string file,
												  string paramaters,
												  string directory,
												  int showCmd);

		/// <summary>
		/// True once the add-in is disabled. While it is set, HandleException returns false without
		/// showing anything, and DisableAddin does nothing.
		/// </summary>
		public static bool zz57z = false;
		/// <summary>
		/// Created on the first DisableAddin call and reused on later calls.
		/// </summary>
		private static System.Windows.Forms.Timer disableTimer;
		/// <summary>
		/// Registered through zz68z and cleared by HandleException once disposed. It is the Invoke
		/// target and receives the close and reopen calls.
		/// </summary>
		private static SearchForm searchForm;

		#region Auto-assemble support stuff at compile-time.

		private IContainer components;
		private Label headingLabel;
		private Label infoLabel;
		private LinkLabel supportLinkLabel;
		private Label contactLabel;
		private Button copyButton;
		private Button sendButton;
		private Label titleLabel;
		private Label errorIconLabel;
		public  TextBox zz62z;
		private CheckBox disableCheckBox;
		private Button closeButton;
		private Label explanationLabel;
		private Label privacyLabel;
		private TextBox nameTextBox;
		private Label nameLabel;
		private PictureBox logoPictureBox;
		private TextBox commentsTextBox;
		private Label commentsLabel;

		#endregion

		private delegate bool ExceptionHandlerDelegate(Exception e, StackTrace parentStack,
				string crashingThreadName, bool isFatal);

		/// <summary>
		/// When the add-in has been disabled, either warns the user or offers to re-enable it.
		/// </summary>
		public static bool zz67z(zz51z onWarning)
		{
			// While the add-in is enabled there is nothing to do, and the method returns false at
			// the end.
			if (zz57z)
			{
				string fatalMessage =
					zz553z.zz1af4zz("P m dta2JaZxlMa G5r XF 4ZTF5aa1xh GWJsGV1ibFpbZV5dGV9oZWVocGJn YBla ZxluZ15xaV 5 cb V5dGV 5xXF5pbWJoZycGAwYD");
				// In JustWarnUser mode only a warning is shown, the flag stays set and the method
				// returns true. Otherwise the assignment in the else-if clears the flag when the
				// user answers Yes.
				if (onWarning == zz51z.JustWarnUser)
					MessageBox.Show(
						fatalMessage + zz553z.zz1af4zz("TWgZa14mX m daW2VeG W JtJRlubF4Zb WFeGRtGaGteGS g ZP mdaW2 VeGUxobmtcXhlMXlpr XGEnJycbGVxoZmZaZ10n"), 
						zz553z.zz1af4zz("Pmdta2JaZxlMaG5rX F4Z TF5aa1xh"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else if (!(zz57z = (MessageBox.Show(
					fatalMessage + zz553z.zz1af4zz("UGh uZV0Zcmh uGWViZF4Zb WgZa14 mXmdaW2V eGWJtOA.."), 
					zz553z.zz1af4zz("S14 mXmdaW2 VeGT5nbW tiWmcZTGhu a1xeG UxeWmtcYTg."),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)))
				{
					// If reopening throws, the exception is reported through zz69z while the flag
					// is still clear, and then the add-in is marked disabled again.
					try { searchForm.Addin_PretendSolutionOpened(); }
					catch (Exception ex) { zz69z(ex); zz57z = true; }
					// After a successful re-enable, this returns true only for JustReEnable. If
					// the user answered No, the flag stays true and the method returns true at the
					// end.
					if (!zz57z) return (onWarning == zz51z.JustReEnable); else return true;
				}
			}

			return zz57z;
		}

		public static void zz68z(SearchForm window) { searchForm = window; }

		/// <summary>Main BIG entry point.</summary>
		/// <returns>True if the exception has been adequately handled and it would be safe to continue.</returns>
		public static bool zz69z(Exception e) { return HandleException(e, true); }
		/// <returns>True if the handler has handled the extension adequately enough that we can continue; false if it
		/// has no suggestion.
		/// </returns>
		public static bool zz6az(Exception e) { return HandleException(e, false); }

		/// <summary>
		/// Any exception thrown while handling disables the add-in instead of propagating, and the
		/// method then returns false.
		/// </summary>
		private static bool HandleException(Exception e, bool isFatal)
		{
			if (!zz57z)
			{
				try
				{
					// An exception whose type name and message match these two fixed strings is
					// reported as not handled, and no dialog is shown.
					if ((e.GetType().Name == zz553z.zz1af4zz("P nF tXmtnWmU, cVxeaW1iaGc.")) && e.Message.Contains(zz553z.zz1af4zz("QD1CJA..")))
						return (false);

					if (searchForm != null && searchForm.IsDisposed) searchForm = null;
					string crashingThreadName = Thread.CurrentThread.ManagedThreadId.ToString();
					// The stack is captured here, before Invoke switches threads, so the report
					// shows the caller's frames with file and line information.
					StackTrace parentStack = new StackTrace(3/*skip: this method, catch: block, catching function*/, true);

					// Invoke runs zz6cz synchronously on the thread that owns searchForm, so the
					// calling thread waits until the dialog is dismissed.
					if (searchForm != null)
						return (bool)searchForm.Invoke(new ExceptionHandlerDelegate(zz6cz), new object[] { e, parentStack, crashingThreadName, isFatal });
					else
						return zz6cz(e, parentStack, crashingThreadName, isFatal);
				}
				catch (Exception) { DisableAddin(); }
			}
			return false;
		}

        public static bool zz6cz(Exception e, StackTrace parentStack,
                string crashingThreadName, bool isFatal)
		{
			// The text to search is a fixed key in e.Data when present, and the exception's own
			// stack trace otherwise.
			string where = e.Data.Contains(zz553z.zz1af4zz("XGhmJ 15nbWtiW mcnXGtab GFdbmZp")) ? (string)e.Data[zz553z.zz1af4zz("XGhmJ1 5nbWtiWmcnXGtabGFdbmZp")] : e.StackTrace;

			// Only an IOException or NoSuchDirectoryException whose location contains this marker
			// gets the index dialog. Retry returns true and Disable returns false; any other
			// choice falls through to the report form.
			if (where.Contains(zz553z.zz1af4zz("R W 5cX mdeJ0debSc.")))
				if ((e is IOException) || (e is NoSuchDirectoryException))
				{
					IndexExceptionForm iselse = new IndexExceptionForm();
					iselse.errorDetailsTextBox.Text = e.GetType().Name + zz553z.zz1af4zz("Mxk.") + e.Message;
					zz178z.zz186z(iselse);
					if (IndexExceptionFormResult.IEFR_RetryBlank == iselse.result) return true;
					else if (IndexExceptionFormResult.IEFR_Disable == iselse.result)
					{
						DisableAddin();
						return false;
					}
				}

			// Every path that reaches the report form returns false.
			zz55z reportForm = new zz55z(e, parentStack, crashingThreadName);
			if (isFatal)
			{
				// For fatal errors the disable box is ticked and locked, so Close, or a Send whose
				// reply matches, always disables the add-in.
				reportForm.disableCheckBox.Checked = true;
				reportForm.disableCheckBox.Enabled = false;
				reportForm.disableCheckBox.Text =
					zz553z.zz1af4zz("Pmdta2 JaZxlMaG 5rXF 4ZTF5aa1x hGXBi ZWUZZ2hwGV t e GV1i bFpbZV 5dG V9oaxltYWJsGWxebGx ia G cZ IVt eXF p ub F4ZbWFe GVxrWmxhGXBabBlaGV9abVplGWhnXiI.");
			}
			zz178z.zz186z(reportForm);
			return false;
		}

		private static void DisableAddin()
		{
			if (!zz57z)
			{
				zz57z = true;
				if (disableTimer == null)
				{
					disableTimer = new System.Windows.Forms.Timer();
					disableTimer.Tick += new EventHandler(OnDisableTimerTick);
					// The timer ticks on the UI thread 250 ms later, so closing open items happens
					// outside the failing call.
					disableTimer.Interval = 250;
				}
				disableTimer.Start();
			}
		}

		private static void OnDisableTimerTick(object sender, EventArgs ev)
		{
			try
			{
				// Stopping the timer first makes each Start produce a single tick.
				disableTimer.Stop();
				if (searchForm != null) searchForm.Addin_CloseAnyOpenStuff();
			}
			catch (Exception) { }
		}

		protected zz55z(Exception e, StackTrace parentStack, string crashingThreadName)
		{
			InitializeComponent();
			// Caps the details box so it ends at least 10 px above the label below it. With the
			// design values, 275 − 125 − 10 = 140, which is not below 133, so the height stays
			// 133.
			zz62z.Height = Math.Min(zz62z.Height, commentsLabel.Top - zz62z.Top - 10);
			commentsTextBox.Height = Math.Min(commentsTextBox.Height, nameLabel.Top - commentsTextBox.Top - 10);

            nameTextBox.Text = zz576z.zz5a3z;

            string exceptionDetails;

			// Details already stored under this key are used as they are, and no new report is
			// built.
			if (e.Data.Contains(zz553z.zz1af4zz("XGhmJ15 nb WtiWm cnXG tabGFdbmZp")))
				exceptionDetails = (string)e.Data[zz553z.zz1af4zz("XG hmJ 1 5nbWtiWm cnXGtabGFdbmZp")];
			else
			{
				exceptionDetails = zz178z.zz19fz(this, crashingThreadName, e, parentStack,
					zz553z.zz1af4zz("P G5ra15nbRleX WJtaGs zGQ..") + zz178z.zz188z());
			}

			zz62z.Text = exceptionDetails
				.Replace(zz553z.zz1af4zz("Bg.."), "").Replace(zz553z.zz1af4zz("Aw.."), zz553z.zz1af4zz("B gM."));
		}

		private void OnSendClick(object sender, EventArgs ev)
		{
			// Refresh repaints the button now, because the request below blocks the UI thread.
			sendButton.Text = zz553z.zz1af4zz("TF 5nXWJnYCc nJw..");
			sendButton.Refresh();

			try
			{
                // An empty name or comment is replaced by a fixed placeholder. Despite its name,
                // fromTel carries the comments text.
                string fromName = (nameTextBox.Text == "" ? zz553z.zz1af4zz("IWdo Z14i") : nameTextBox.Text);
                string fromTel = commentsTextBox.Text == "" ? zz553z.zz1af4zz("IWdoZ14i") : commentsTextBox.Text;

				//send error report
				string postdata = zz553z.zz1af4zz("X W5m aTY.") + HttpUtility.UrlEncode(zz62z.Text);
                postdata += zz553z.zz1af4zz("H15m WmJlNg..") + HttpUtility.UrlEncode(fromName);
                postdata += zz553z.zz1af4zz("H1 xoZ mZeZ21 sNg..") + HttpUtility.UrlEncode(fromTel);
				
				// ContentLength must be the count of encoded bytes in code page 1252, not the
				// string length.
				byte[] postdataBytes = Encoding.GetEncoding(1252).GetBytes(postdata);

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
					zz553z.zz1af4zz("YW1t aTMoK F5 nb WtiWm cnX GhmKFx gYi ZbYmcoXGtabGEnaXI."));
				request.Method = zz553z.zz1af4zz("S UhMTQ..");
				// The timeout is 18000 ms (18 s); expiry raises the WebException caught below.
				request.Timeout = 18000;
				request.ContentType = zz553z.zz1af4zz("WmlpZWJcWm1iaGco cSZwcHAmX2hrZiZua2Ve Z1xoXV5d");
				request.ContentLength = postdataBytes.Length;
				Stream os = request.GetRequestStream();
				os.Write(postdataBytes, 0, postdataBytes.Length);
				os.Close();

				HttpWebResponse resp = (HttpWebResponse)request.GetResponse();
				Encoding encoding = Encoding.GetEncoding(1252);
				StreamReader reader = new StreamReader(resp.GetResponseStream(), encoding);
				string text = reader.ReadToEnd();
				resp.Close();
				reader.Close();
				MessageBox.Show(text, zz3dcz.zz3ddz, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The reply is always shown, but the form closes only when it starts with this
                // prefix. Otherwise the form stays open and the user can retry.
                if (text.StartsWith(zz553z.zz1af4zz("PGtabGEZa15pa GttGWteXF5ib15d")))
				{
					// Success:
					if (disableCheckBox.Checked) DisableAddin();
					Close();
				}
			}
			catch (WebException)
			{
				// Only WebException is caught here; other exceptions from the request leave this
				// method before the name is saved.
				MessageBox.Show(
					zz553z.zz1af4zz("TWFe a 14Zc FpsGVoZaW toW2 VeZhlsX mddYmdgGW1hXhlc a1 ps YR l rXmloa20ZJhl c aG5lXRly aG4 ZaWVeWmxeG V 5mWmJlGW 1 hXhlca1psYRl rXmloa2 0ZYmdsbV5a XSUZW mddGW1 hXmc ZXGV iXGQZGz1oZyBtGWxeZ10bOBkZTWFaZ2RsGg.."),
					zz3dcz.zz3ddz, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// The name is saved after any send that completes or fails with WebException, and a
			// failure to save it is ignored.
			try
			{
				// Save name
				zz576z.zz5a3z = nameTextBox.Text;
                // Commit settings
                zz576z.zz5c0z();
			}
			catch (Exception) { }
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			if (disableCheckBox.Checked) DisableAddin();
			Close();
		}

		private void OnCopyClick(object sender, EventArgs e)
		{
			string clipText = zz62z.Text;
			// The trimmed name is appended after a fixed separator only when it is not blank.
			if (nameTextBox.Text.Trim() != "") clipText += zz553z.zz1af4zz("BgM ,ZlpiZTMZ") +
											nameTextBox.Text.Trim();
			Clipboard.SetText(clipText);
		}

		private void OnSupportLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel source = (LinkLabel)sender;
			// The address is built by wrapping the link label's own text in fixed strings.
			string url = zz553z.zz1af4zz("Zl p iZW1oMw..") + source.Text +
				zz553z.zz1af4zz("OG xuW2 NeXG02 Pmdta2Ja Zx4r K Uxobmtc Xh4rKUx eWmtcYR4rKVxrWmx hH1 to XX I 2QWI lHildHi laH il dH ila Pm d t a2JaZx4rKUxobmtcXh 4rK UxeWmtcYR4 r KWFab B4rKWNubG 0eKylca 1 psYV5 dMx4pXR4pW h4pXR4pWjY2Nh 4 rKUllXlp sXh4r KWlabG1eHispbWFe HispXG tabGEeKyldbmZpHispYV5rXi UeK V0e KVo ZGR kZcG JtYR4rKVp n ch4rKW Z oa1 4eK y liZ19oa2ZabWJoZx4rKW1hWm0eKylmYmBhbR4rKWFeZWknHispNjY2HildHila");
			ShellExecuteA(IntPtr.Zero, zz553z.zz1af4zz("aGleZw.."), url, "", "", 4);
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			// Puts the caret at the start of the details box with nothing selected.
			zz62z.SelectionStart = 0;
			zz62z.SelectionLength = 0;
		}

		private void OnFormPaint(object sender, PaintEventArgs e)
		{
			zz178z.zz185z(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls anchored to the bottom stay with the buttons when the form is resized, and the
		/// details box stretches. MinimumSize 568×409 limits how far the form can shrink.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(zz55z));
			this.headingLabel = new Label();
			this.infoLabel = new Label();
			this.supportLinkLabel = new LinkLabel();
			this.contactLabel = new Label();
			this.zz62z = new TextBox();
			this.copyButton = new Button();
			this.sendButton = new Button();
			this.titleLabel = new Label();
			this.errorIconLabel = new Label();
			this.disableCheckBox = new CheckBox();
			this.closeButton = new Button();
			this.explanationLabel = new Label();
			this.privacyLabel = new Label();
			this.nameTextBox = new TextBox();
			this.nameLabel = new Label();
			this.logoPictureBox = new PictureBox();
			this.commentsTextBox = new TextBox();
			this.commentsLabel = new Label();
			((ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// headingLabel
			// 
			this.headingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.headingLabel.BackColor = Color.Transparent;
			this.headingLabel.Location = new Point(114, 44);
			this.headingLabel.MinimumSize = new Size(525, 0);
			this.headingLabel.Name = zz553z.zz1af4zz("XnF pZVpn Wm1iaGc.");
			this.headingLabel.Size = new Size(541, 21);
			this.headingLabel.TabIndex = 3;
			this.headingLabel.Text = zz553z.zz1af4zz("Pmdta2JaZxlMaG5rXF4ZTF5 aa 1 x h GW FabBlc a1p sY V5dJx kZIT 1oZyBtGXBoa2 tyGSYZT2JsblplGUxt bl 1iaB libBlsbWJlZRlIRCci");
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.infoLabel.BackColor = Color.Transparent;
			this.infoLabel.Location = new Point(114, 67);
			this.infoLabel.Name = zz553z.zz1af4zz("aWV eWmx ePmZ aYmUq");
			this.infoLabel.Size = new Size(538, 17);
			this.infoLabel.TabIndex = 4;
			this.infoLabel.Text = zz553z.zz1af4zz("O15laHA ZYmwZWhlca1psYR ld bmZpG WxhaH B iZ2 AZcGF ea14ZbW FeG VxrWmx h GW FaaWleZ15dJxkZQl8Zcmhu GV xobmVdGWxeZ1 0ZYm0ZbWgZbmwZW3IZXGViXGRiZ2A.");
			// 
			// supportLinkLabel
			// 
			this.supportLinkLabel.BackColor = Color.Transparent;
			this.supportLinkLabel.Location = new Point(233, 100);
			this.supportLinkLabel.Margin = new Padding(3, 0, 0, 0);
			this.supportLinkLabel.Name = zz553z.zz1af4zz("X m Z aYmVFYmdk");
			this.supportLinkLabel.Size = new Size(120, 15);
			this.supportLinkLabel.TabIndex = 7;
			this.supportLinkLabel.TabStop = true;
			this.supportLinkLabel.Text = zz553z.zz1af4zz("XGtab G E 5 Xmdt a 2J aZydcaGY.");
			this.supportLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnSupportLinkClicked);
			// 
			// contactLabel
			// 
			this.contactLabel.BackColor = Color.Transparent;
			this.contactLabel.Location = new Point(114, 100);
			this.contactLabel.Margin = new Padding(0);
			this.contactLabel.Name = zz553z.zz1af4zz("aWV eWmxePmZaYmUr");
			this.contactLabel.Size = new Size(123, 15);
			this.contactLabel.TabIndex = 6;
			this.contactLabel.Text = zz553z.zz1af4zz("cmhuGVxobmVdGV5mWmJl GWJtG W 1oMw..");
			// 
			// zz62z
			// 
			this.zz62z.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.zz62z.BackColor = SystemColors.Window;
			this.zz62z.HideSelection = false;
			this.zz62z.Location = new Point(118, 125);
			this.zz62z.Multiline = true;
			this.zz62z.Name = zz553z.zz1af4zz("XGtab GE 9bmZp");
			this.zz62z.ScrollBars = ScrollBars.Both;
			this.zz62z.Size = new Size(538, 133);
			this.zz62z.TabIndex = 9;
			this.zz62z.WordWrap = false;
			// 
			// copyButton
			// 
			this.copyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.copyButton.AutoSize = true;
			this.copyButton.Location = new Point(114, 456);
			this.copyButton.Name = zz553z.zz1af4zz("XGhpcjtubW1oZw..");
			this.copyButton.Size = new Size(185, 27);
			this.copyButton.TabIndex = 15;
			this.copyButton.Text = zz553z.zz1af4zz("HzxoaX I ZXG tabGEZXW5 ma R l taBl cZWJpW2haa10.");
			this.copyButton.UseVisualStyleBackColor = true;
			this.copyButton.Click += new EventHandler(this.OnCopyClick);
			// 
			// sendButton
			// 
			this.sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.sendButton.Font = new Font(zz553z.zz1af4zz("TF5gaF4ZTkI."), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.sendButton.Location = new Point(566, 456);
			this.sendButton.Name = zz553z.zz1af4zz("b F5nXTpnXTx la GxeO25tbWhn");
			this.sendButton.Size = new Size(92, 27);
			this.sendButton.TabIndex = 0;
			this.sendButton.Text = zz553z.zz1af4zz("TF5nXQ..");
			this.sendButton.UseVisualStyleBackColor = true;
			this.sendButton.Click += new EventHandler(this.OnSendClick);
			// 
			// titleLabel
			// 
			this.titleLabel.AutoSize = true;
			this.titleLabel.BackColor = Color.Transparent;
			this.titleLabel.Font = new Font(zz553z.zz1af4zz("TF5gaF4ZTkI."), 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Location = new Point(136, 17);
			this.titleLabel.Name = zz553z.zz1af4zz("YV 5 aXWJnYA..");
			this.titleLabel.Size = new Size(57, 19);
			this.titleLabel.TabIndex = 2;
			this.titleLabel.Text = zz553z.zz1af4zz("SGEZR2ga");
			// 
			// errorIconLabel
			// 
			this.errorIconLabel.BackColor = Color.Transparent;
			this.errorIconLabel.Image = Properties.Resources.error;
			this.errorIconLabel.Location = new Point(114, 16);
			this.errorIconLabel.Name = zz553z.zz1af4zz("YlxoZ0VaW15l");
			this.errorIconLabel.Size = new Size(19, 18);
			this.errorIconLabel.TabIndex = 1;
			// 
			// disableCheckBox
			// 
			this.disableCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.disableCheckBox.BackColor = Color.Transparent;
			this.disableCheckBox.Location = new Point(117, 424);
			this.disableCheckBox.Name = zz553z.zz1af4zz("X mZea 2BeZ1 xy TG1o aTx hXlxkO2hx");
			this.disableCheckBox.Size = new Size(535, 21);
			this.disableCheckBox.TabIndex = 14;
			this.disableCheckBox.Text = zz553z.zz1af4zz("PWJsWltlXhk ,Z 21 rYlp n GUxobmtcXhl MXlpr XGEZX2hrGW1 hYmwZbF5sbGJoZxkhXGF eXG Q ZbWFibBli Xxly aG4ga14ZYF5tbWJnY BlrXmle Wm1eXRlca1psYV5sIg..");
			this.disableCheckBox.UseVisualStyleBackColor = false;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.Location = new Point(451, 456);
			this.closeButton.Name = zz553z.zz1af4zz("XGVo bF5QYm1 haG5t T F 5nXWJnYA..");
			this.closeButton.Size = new Size(104, 27);
			this.closeButton.TabIndex = 16;
			this.closeButton.Text = zz553z.zz1af4zz("PWhnIG 0ZbF 5nXQ..");
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new EventHandler(this.OnCloseClick);
			// 
			// explanationLabel
			// 
			this.explanationLabel.BackColor = Color.Transparent;
			this.explanationLabel.Location = new Point(114, 84);
			this.explanationLabel.Name = zz553z.zz1af4zz("ZVpb XmUq");
			this.explanationLabel.Size = new Size(540, 17);
			this.explanationLabel.TabIndex = 5;
			this.explanationLabel.Text = zz553z.zz1af4zz("G0x eZ10bG XBeIF0 ZW14Z Zm5cY RloW2 ViYF5dGhkZ Ql 8 ZbF 5 nXW Jn YB lt Y V4ZXGt abGEZ a 15paG t t GV1oX mxnI G0Zc G hrZCUZc F4gXRlbXhlvXmtyGWBrWm1eX25lGWJf");
			// 
			// privacyLabel
			// 
			this.privacyLabel.BackColor = Color.Transparent;
			this.privacyLabel.Location = new Point(352, 100);
			this.privacyLabel.Name = zz553z.zz1af4zz("ZVpb XmUr");
			this.privacyLabel.Size = new Size(294, 15);
			this.privacyLabel.TabIndex = 8;
			this.privacyLabel.Text = zz553z.zz1af4zz("TWFaZ2 RsGhkZIVJobhl cWmcZa1 5d W l x tGW 1hXhl ca1 ps YR ldbmZpGVteZWhwJyI.");
			// 
			// nameTextBox
			// 
			this.nameTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.nameTextBox.Location = new Point(463, 387);
			this.nameTextBox.Name = zz553z.zz1af4zz("XmZaYmVNXnFtO2hx");
			this.nameTextBox.Size = new Size(193, 23);
			this.nameTextBox.TabIndex = 13;
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.nameLabel.BackColor = Color.Transparent;
			this.nameLabel.Location = new Point(113, 388);
			this.nameLabel.Name = zz553z.zz1af4zz("ZVpbXmUs");
			this.nameLabel.Size = new Size(345, 18);
			this.nameLabel.TabIndex = 12;
			this.nameLabel.Text = zz553z.zz1af4zz("UmhuaxleZ lpiZRkh aG ltY m hnWmUiGWxoG X BeGVxaZxltXmVlGXJ obhliXxlwX hlfY nEZbWF eGWlraFtlXmYz");
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Image = Properties.Resources.indexfolder_48;
			this.logoPictureBox.Location = new Point(19, 14);
			this.logoPictureBox.Name = zz553z.zz1af4zz("aWJ cbW5rXjtocSo.");
			this.logoPictureBox.Size = new Size(48, 48);
			this.logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.logoPictureBox.TabIndex = 17;
			this.logoPictureBox.TabStop = false;
			// 
			// commentsTextBox
			// 
			this.commentsTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.commentsTextBox.Location = new Point(118, 296);
			this.commentsTextBox.Multiline = true;
			this.commentsTextBox.Name = zz553z.zz1af4zz("XGh m Zl5 nbWxNXnFtO2hx");
			this.commentsTextBox.ScrollBars = ScrollBars.Vertical;
			this.commentsTextBox.Size = new Size(538, 73);
			this.commentsTextBox.TabIndex = 11;
			// 
			// commentsLabel
			// 
			this.commentsLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.commentsLabel.BackColor = Color.Transparent;
			this.commentsLabel.Location = new Point(114, 275);
			this.commentsLabel.Name = zz553z.zz1af4zz("ZV pbXmUt");
			this.commentsLabel.Size = new Size(540, 18);
			this.commentsLabel.TabIndex = 10;
			this.commentsLabel.Text = zz553z.zz1af4zz("SW VeWmxeGW1 eZWU Z bmwZc GFabRlyaG4Zc F5rX h lda GJ nYBla b Rl t YV4ZbWJmXhloX x ltYV4ZXGtabGE lG Vpn XRlaZ3JtYW JnYB leZWxeGW 1hWm0ZbF5eZmwZa15lXm9aZ20z");
			// 
			// zz55z
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.ClientSize = new Size(675, 498);
			this.Controls.Add(this.sendButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.copyButton);
			this.Controls.Add(this.disableCheckBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.commentsTextBox);
			this.Controls.Add(this.commentsLabel);
			this.Controls.Add(this.zz62z);
			this.Controls.Add(this.privacyLabel);
			this.Controls.Add(this.supportLinkLabel);
			this.Controls.Add(this.contactLabel);
			this.Controls.Add(this.explanationLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.headingLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.errorIconLabel);
			this.Controls.Add(this.logoPictureBox);
			this.Icon = ((Icon)(resources.GetObject(zz553z.zz1af4zz("HW1h YmwnQl xoZw.."))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(568, 409);
			this.Name = zz553z.zz1af4zz("PGta bG E9 Yl plaGA.");
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = zz553z.zz1af4zz("Pmdta 2JaZxlMa G5 rXF 4ZTF5aa1xhGWFabBlca1psYV5d");
			this.Load += new EventHandler(this.OnFormLoad);
			this.Paint += new PaintEventHandler(this.OnFormPaint);
			((ISupportInitialize)(this.logoPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
