/*
 * Polls every 100 ms on a timer thread for visible modal forms. A form whose type has a registered
 * answer is handed to it once. Any other form has its type and message or title recorded and is
 * closed. Both the answer and the close are posted with BeginInvoke to the thread that owns the
 * form, so the timer thread never touches a form directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PelneLin.Tests
{
	// Closes the modal forms and message boxes a test's code opens, recording their type and text.
	class ModalForms : IDisposable
	{
		public readonly List<string> seen = new List<string>();
		// Answers, on its own thread, the modal forms of the test's choosing (by type), instead of closing them.
		public readonly Dictionary<Type, Action<Form>> answers = new Dictionary<Type, Action<Form>>();
		/// <summary>
		/// The private nested message box form type, looked up by name; it is null if MessageBox
		/// has no such type.
		/// </summary>
		public static readonly Type messageBox = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
		/// <summary>
		/// Forms already handed to an answer, so a dialog still open on the next tick is not
		/// answered twice.
		/// </summary>
		readonly HashSet<Form> answered = new HashSet<Form>();
		readonly System.Threading.Timer timer;

		public ModalForms()
		{
			timer = new System.Threading.Timer(_ => closeOpenForms(), null, 100, 100);
		}

		void closeOpenForms()
		{
			// A snapshot is taken under the collection's lock, because the UI thread may open or
			// close forms while the timer thread walks them.
			foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
			{
				if (!form.Visible || !form.IsHandleCreated || !form.Modal) continue;
				if (answers.TryGetValue(form.GetType(), out Action<Form> answer))
				{
					lock (answered) if (answered.Add(form)) form.BeginInvoke(new MethodInvoker(() => answer(form)));
					continue;
				}
				// Message boxes keep their text in msgbox_text; other forms are recorded by their
				// title.
				FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				lock (seen) seen.Add(form.GetType().Name + ": " + (message != null ? message.GetValue(form) : form.Text));
				// The close is only posted, so a form still open at the next tick is recorded
				// again.
				form.BeginInvoke(new MethodInvoker(form.Close));
			}
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}

	static class FormCollectionExtensions
	{
		/// <summary>
		/// Copies the open forms under the collection's lock and returns the copy, so callers can
		/// enumerate it while forms change.
		/// </summary>
		public static IEnumerable<Form> Cast(this FormCollection forms)
		{
			var list = new List<Form>();
			lock (forms) foreach (Form form in forms) list.Add(form);
			return list;
		}
	}
}
