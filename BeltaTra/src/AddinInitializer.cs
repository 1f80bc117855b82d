/*
 * Runs a stored callback on the main thread once the Visual Studio shell reports that it has
 * finished initializing, by subscribing to shell property changes in the constructor.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace BeltaTra
{
    internal class AddinInitializer : IVsShellPropertyEvents
    {
        private IVsShell _shellService;
        private uint _cookie;
        private Action _callback;

        internal AddinInitializer(IVsShell shellService, Action callback)
        {
            _shellService = shellService;
            _callback = callback;
            // A failing subscription result becomes an exception, so construction itself fails.
            ErrorHandler.ThrowOnFailure(_shellService.AdviseShellPropertyChanges(this, out _cookie));
        }

        int IVsShellPropertyEvents.OnShellPropertyChange(int propid, object var)
        {
            if (propid == (int)__VSSPROPID4.VSSPROPID_ShellInitialized && (bool)var)
            {
                // Run blocks the notifying thread until the callback has completed on the main
                // thread.
                ThreadHelper.JoinableTaskFactory.Run(async delegate {
                    await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
                    _callback();
                });
            }

            return VSConstants.S_OK;
        }
    }
}
