/*
 * Puts the next document opened by navigation into Visual Studio's provisional (preview tab) state
 * for any file whose extension is not ".cs", and leaves that state when disposed or given up
 * early.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.IO;

namespace PelneLin
{
    public class ESSPreviewTabScope : IDisposable
    {
        public ESSPreviewTabScope(string pathname)
        {
            // The comparison is case-sensitive, so a ".CS" file still gets the provisional scope.
            if (Path.GetExtension(pathname) != ".cs")
            {
                this._newDocumentStateScope = new NewDocumentStateScope(
                    __VSNEWDOCUMENTSTATE.NDS_Provisional,
                    VSConstants.NewDocumentStateReason.Navigation);
            }
        }

        /// <summary>
        /// Safe to call more than once: clearing the field after disposing makes later calls,
        /// including Dispose, do nothing.
        /// </summary>
        public void GiveUp()
        {
            if (this._newDocumentStateScope != null)
            {
                this._newDocumentStateScope.Dispose();
                this._newDocumentStateScope = null;
            }
        }

        public void Dispose()
        {
            this.GiveUp();
        }

        private NewDocumentStateScope _newDocumentStateScope;
    }
}
