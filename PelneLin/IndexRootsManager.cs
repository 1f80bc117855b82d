/*
 * Manages a text box that lists index roots: it seeds the box from a solution path or an existing
 * index, adds folders picked in a browser dialog, removes the entry under the caret, and checks
 * and tidies the list before saving. Each public method takes the TextBox as a parameter, so the
 * box's text is the only shared state. The add and remove handlers find the caret's line through
 * GetCurrentLine, which also reports that line's offsets. Every method does nothing while
 * CrashDialog.Disabled is set, and exceptions are passed to CrashDialog as fatal or non-fatal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PelneLin
{
    class IndexRootsManager
    {
        /// <summary>
        /// Constructor.  Seeds `rootsEdit` with the solution's folder.
        /// </summary>
        public IndexRootsManager(string solutionPathname, TextBox rootsEdit)
        {
            if (!CrashDialog.Disabled)
                try
                {
                    // A null or empty path leaves the box unchanged. A directory is used as it is;
                    // any other path, such as a solution file, is replaced by the folder that
                    // contains it.
                    if (!string.IsNullOrEmpty(solutionPathname))
                        if (Directory.Exists(solutionPathname))
                            rootsEdit.Text = solutionPathname + zz558z.zz1af4zz("BgM.");
                        else
                            rootsEdit.Text = Path.GetDirectoryName(solutionPathname) + zz558z.zz1af4zz("BgM.");
                }
                catch (Exception ex)
                {
                    CrashDialog.ReportFatal(ex);
                }
            return;
        }

        /// <summary>
        /// Constructor.  Seeds `rootsEdit` with the index's existing roots.
        /// </summary>
        public IndexRootsManager(Index index, TextBox rootsEdit)
        {
            if (!CrashDialog.Disabled)
                try
                {
                    string text = "";

                    // Each existing root is followed by the same separator string this class uses
                    // elsewhere, so the box text ends with that separator.
                    foreach (string root in index._roots)
                        text += root + zz558z.zz1af4zz("BgM.");

                    rootsEdit.Text = text;
                }
                catch (Exception ex)
                {
                    CrashDialog.ReportFatal(ex);
                }
            return;
        }

        /// <summary>
        /// Add Button Clicked handler.  Shows folder-browser dialog.  User 
        /// selects a root folder, will be appended to my roots Edit.
        /// </summary>
        public void AddRoot(Form form, TextBox rootsEdit)
        {
            if (!CrashDialog.Disabled)
                try
                {
                    FolderBrowser2 FolderBrowserDialog = new FolderBrowser2();
                    FolderBrowserDialog.Title = zz558z.zz1af4zz("PGFoaGxeGX JobmsZa2hobRld YmteX G1oa3I.");
                    // The dialog opens at whatever text sits on the caret's line, which may be
                    // empty or not a folder.
                    FolderBrowserDialog.DirectoryPath = GetCurrentLine(rootsEdit);

                    // A cancelled dialog changes nothing. The separator string is added before the
                    // new path only when the text does not already end with the suffix checked
                    // here.
                    if (FolderBrowserDialog.ShowDialog(form) == DialogResult.OK)
                        if (rootsEdit.Text.EndsWith(zz558z.zz1af4zz("Aw..")))
                            rootsEdit.AppendText(FolderBrowserDialog.DirectoryPath);
                        else
                            rootsEdit.AppendText(zz558z.zz1af4zz("BgM.") + FolderBrowserDialog.DirectoryPath);
                }
                catch (Exception ex)
                {
                    CrashDialog.ReportNonFatal(ex);
                }
            return;
        }

        /// <summary>
        /// Returns the current line in the rootsEdit text widget.
        /// </summary>
        public string GetCurrentLine(TextBox rootsEdit)
        {
            int start = 0;
            int end = 0;
            return GetCurrentLine(ref start, ref end, rootsEdit);
        }

        /// <summary>
        /// This overload returns the start/end offsets of the line in 
        /// rootsEdit.Text.
        /// </summary>
        public string GetCurrentLine(ref int start, ref int end, TextBox rootsEdit)
        {
            string text = rootsEdit.Text;
            // The search for the previous '\n' starts one character before the caret, so a caret
            // placed just after a '\n' belongs to the line that '\n' begins. Example: with text
            // "C:\a\r\nD:\b" and the caret at 8, the previous '\n' is at 5, so start is 6; there
            // is no later '\n', so end is 10 and "D:\b" is returned.
            int startIndex = text.LastIndexOf('\n', rootsEdit.SelectionStart == 0 ? 0 : rootsEdit.SelectionStart - 1);
            int nextNewline = text.IndexOf('\n', rootsEdit.SelectionStart);
            start = startIndex == -1 ? 0 : startIndex + 1;
            // Stepping back one from the next '\n' drops the '\r' before it: with the caret at 2
            // in the same text, end is 4 and "C:\a" is returned without its line break.
            end = nextNewline == -1 ? text.Length : nextNewline - 1;

            // An empty line gives start equal to end, which callers treat as nothing to act on.
            if (start == end)
                return "";

            return text.Substring(start, end - start);
        }
    
        /// <summary>
        /// Remove Button Clicked handler.  Removes line user has selected in
        /// the rootsEdit text widget.
        /// </summary>
        public void RemoveCurrentLine(TextBox rootsEdit)
        {
            if (!CrashDialog.Disabled)
                try
                {
                    int start = 0;
                    int end = 0;
                    GetCurrentLine(ref start, ref end, rootsEdit);

                    // Nothing is removed when the caret's line is empty.
                    if (start != end)
                    {
                        rootsEdit.Select(start, end - start + 2);	// +2 to account for trailing \r\n.
                        // Assigning an empty string to the selection deletes the selected line and
                        // its line break from the box.
                        rootsEdit.SelectedText = "";
                    }
                }
                catch (Exception ex)
                {
                    CrashDialog.ReportNonFatal(ex);
                }
            return;
        }

        /// <summary>
        /// Save() helper.  Verifies all roots exist.  Canonicalizes edit
        /// widget.
        /// </summary>
        public DialogResult ValidateRoots(TextBox rootsEdit)
        {
            if (!CrashDialog.Disabled)
                try
                {
                    // Splitting on both '\r' and '\n' and dropping empty entries leaves only the
                    // non-blank lines, whichever line-ending style was typed.
                    string[] separators = new string[] { "\r", "\n" };
                    string[] roots = rootsEdit.Text.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                    // Returning None instead of OK signals failed validation to the caller, and
                    // focus goes back to the box so the user can correct it.
                    if (roots.Length == 0)
                    {
                        MessageBox.Show(zz558z.zz1af4zz("SWV e Wmxe GV5nbV5rGV ptGWVeW mxtGW hnXhl raGhtGV1i a15cbWhrcic."), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        rootsEdit.Focus();
                        return DialogResult.None;
                    }

                    // A root passes if Misc.lPathExists accepts it or, failing that, if it names
                    // an existing file; the first failing root is reported and ends validation.
                    foreach (string root in roots)
                        if (!Misc.lPathExists(root, 250))
                            if (!File.Exists(root))
                            {
                                MessageBox.Show(zz558z.zz1af4zz("S2 hob R lfaGVdXmsZ") + root + zz558z.zz1af4zz("GV1oXmxnIG0Z XnF ibG0n"), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                rootsEdit.Focus();
                                return DialogResult.None;
                            }

                    //  Rebuild roots without leading or trailing whitespace.
                    List<string> canonicalized = new List<string>(roots);
                    for (int i = 0; i < canonicalized.Count; i++) 
                        canonicalized[i] = canonicalized[i].Trim();
                    // The trimmed roots are rejoined with the class's separator string and replace
                    // the box's text, so blank lines are gone from it.
                    rootsEdit.Text = string.Join(zz558z.zz1af4zz("BgM."), canonicalized.ToArray());
                }
                catch (Exception ex)
                {
                    CrashDialog.ReportFatal(ex);
                }
            // OK is also returned when CrashDialog.Disabled skips validation or after an exception
            // has been reported.
            return DialogResult.OK;
        }
    }
}
