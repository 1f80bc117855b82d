using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace BeltaTra
{
	public sealed partial class PelneLinPackage
	{
		/// <summary>
		/// Gets the DTE, hooks shutdown and the solution events, and loads the add-in once the shell is initialised.
		/// </summary>
		private void InitializeAddin()
		{
			ThreadHelper.ThrowIfNotOnUIThread("InitializeAddin");

			// Everything below needs the main thread, which the check above enforces.
			_dte = (DTE2)GetService(typeof(SDTE));
			_dteEvents = _dte.Events.DTEEvents;
			_dteEvents.OnBeginShutdown += DTEEvents_OnBeginShutdown;

			_solution = (IVsSolution)GetService(typeof(SVsSolution));
			// Solution events can arrive before the add-in is loaded; the handlers check _addin
			// for null, so those early events are dropped.
			ErrorHandler.ThrowOnFailure(_solution.AdviseSolutionEvents(this, out _solutionEventsCookie));

			IVsShell shell = (IVsShell)GetService(typeof(SVsShell));
			object initialized;
			// During a background load the shell may already be initialized, so no further change
			// event would arrive; in that case load now instead of waiting.
			if (ErrorHandler.Succeeded(shell.GetProperty((int)__VSSPROPID4.VSSPROPID_ShellInitialized, out initialized)) && initialized is bool && (bool)initialized)
				LoadAddin();
			else
				_addinInitializer = new AddinInitializer(shell, LoadAddin);
		}
	}
}
