using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Events;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;
using ESSInterfaces;
using System.Windows;
using Task = System.Threading.Tasks.Task;

namespace BeltaTra
{
	/// <summary>
	/// This is the class that implements the package exposed by this assembly.
	///
	/// The minimum requirement for a class to be considered a valid package for Visual Studio
	/// is to implement the IVsPackage interface and register itself with the shell.
	/// This package uses the helper classes defined inside the Managed Package Framework (MPF)
	/// to do it: it derives from the Package class that provides the implementation of the
	/// IVsPackage interface and uses the registration attributes defined in the framework to
	/// register itself and its components with the shell. These attributes tell the pkgdef creation
	/// utility what data to put into .pkgdef file.
	///
	/// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
	/// </summary>
	[PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
	[InstalledProductRegistration("#110", "#112", "1.8.5", IconResourceID = 400)] 
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideToolWindow(typeof(ESSWpfToolWindow))]
    [Guid("9127d6e4-2159-483e-9db9-63acab852ee9")]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}", PackageAutoLoadFlags.BackgroundLoad)] // load on startup
    [ProvideAutoLoad("{F1536EF8-92EC-443C-9ED7-FDADF150DA82}", PackageAutoLoadFlags.BackgroundLoad)] // load on solution loaded


    public sealed partial class PelneLinPackage : AsyncPackage, ESSInterfaces.IESSToolWindowCreator, IVsSolutionEvents, IVsSolutionEvents7
    {
        private DTE2 _dte;
        private DTEEvents _dteEvents;
        private IVsSolution _solution;
        private uint _solutionEventsCookie;

        /// <summary>
        /// Holds a reference to the shell-event subscriber for the life of the package.
        /// </summary>
        private AddinInitializer _addinInitializer = null;
        public static PelneLinPackage Instance;

        /// <summary>
        /// The add-in's type is bound only at run time; a member it lacks throws when it is called.
        /// </summary>
        dynamic _addin = null;
        /// <summary>
        /// A one-element object array, passed by ref to OnConnection, OnBeginShutdown and
        /// OnDisconnection. The same array is reused for every call.
        /// </summary>
        Array _addinCustom = Array.CreateInstance(typeof(object), 1);


		public PelneLinPackage()
        {
        }

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation

        protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            await base.InitializeAsync(cancellationToken, progress);

            // InitializeAddin throws unless it runs on the UI thread, so the switch must come
            // first.
            await JoinableTaskFactory.SwitchToMainThreadAsync(default(CancellationToken));

            // Set before InitializeAddin, so Instance is already assigned when the add-in loads.
            Instance= this;

            InitializeAddin();
        }

        #region Add-in loading

        /// <summary>
        /// Does nothing if the add-in never loaded.
        /// </summary>
        private void DTEEvents_OnBeginShutdown()
        {
            if (_addin != null)
            {
                // The order is OnBeginShutdown, then OnDisconnection with HostShutdown, both
                // sharing the same custom array.
                _addin.OnBeginShutdown(ref _addinCustom);
                _addin.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref _addinCustom);
            }
        }

        /// <summary>
        /// Resolves the add-in directory from the registry, appends PelneLin_14.dll, loads that
        /// assembly and connects the add-in. On failure it shows a message and leaves _addin null.
        /// </summary>
        private void LoadAddin()
        {
            // We can't locate the add-in by searching the project directory, because
            // it'll be installed anywhere by the user.  So get the installation directory
            // from the registry, which will have been put there by the COM installer.

            string installDirectoryRegistryKeyName = "InstallDirectory";
            // Without a suffix the value name is "InstallDirectory"; with "/rootsuffix Exp" it
            // becomes "InstallDirectory_Exp".
            string registryKeyName = installDirectoryRegistryKeyName;
            // If the user has specified a root suffix, like /rootsuffix Exp, then we'll use
            // a different registry setting for that instance.  That way, if VS 8.0 is
            // installed, and the addin has been installed normally, and then the add-in
            // has been *developed* and the experimental instance has been installed, the
            // user will have two command buttons in the standard VS instance, because
            // the VS COM installer bodged the addin registration a bit.

            // Search for a /rootsuffix in the command line.

            string[] commandLineArgs = Environment.GetCommandLineArgs();
            string commandLineArgPrev = "";
            foreach (string commandLineArg in commandLineArgs)
            {
                // The match ignores case, and the suffix is the argument that follows the switch.
                // If "/rootsuffix" is the last argument, no suffix is added.
                if (commandLineArgPrev.ToLowerInvariant() == "/rootsuffix")
                {
                    // Found /rootsuffix (and it has a following arg).  Use this arg
                    // in the registry key name.

                    registryKeyName += "_" + commandLineArg;
                    // Only the first "/rootsuffix" is used.
                    break;
                }

                commandLineArgPrev = commandLineArg;
            }

            // Find the installation directory.

            string registryKeyPath = @"Software\Solmeria Solutions\Solmeria Source Search";
            string addinDllPath = null;
            // Any exception while reading the registry leaves addinDllPath null, which leads to
            // the message below.
            try
            {
                // HKCU is read only when the HKLM key itself is absent. If the HKLM key exists but
                // has no matching value, HKCU is not consulted.
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registryKeyPath))
                {
                    if (registryKey != null)
                    {
                        addinDllPath = (string)registryKey.GetValue(registryKeyName);
                        // Falls back to the unsuffixed value only when a suffix was applied.
                        if (addinDllPath == null && registryKeyName != installDirectoryRegistryKeyName)
                        {
                            // They don't have the /rootsuffix subkey - see if we can
                            // find the standard directory.

                            addinDllPath = (string)registryKey.GetValue(installDirectoryRegistryKeyName);
                        }
                    }
                    else
                    {
                        // This might happen if the VS registry hive has been exported (e.g. by
                        // the user, or by the VS addin installer) from one version of VS and
                        // imported into another version of VS.  In that case, the HKLM registry
                        // hive might just have stale VS <= 8.0 entries in it.
                        //
                        // Fall back on the HKCU entries in that case.

                        using (RegistryKey registryKey1 = Registry.CurrentUser.OpenSubKey(registryKeyPath))
                        {
                            addinDllPath = (string)registryKey1.GetValue(registryKeyName);
                            if (addinDllPath == null && registryKeyName != installDirectoryRegistryKeyName)
                            {
                                // They don't have the /rootsuffix subkey - see if we can
                                // find the standard directory.

                                addinDllPath = (string)registryKey1.GetValue(installDirectoryRegistryKeyName);
                            }
                        }
                    }

                    // We now have the installation directory - search it for
                    // PelneLin_14.DLL.  That's where the addin
                    // resides.

                    if (addinDllPath != null)
                        addinDllPath = addinDllPath + "\\PelneLin_14.dll";
                }
            }
            catch (Exception)
            {
            }

            // A directory "dir" becomes "dir\PelneLin_14.dll". A null path here means no value was
            // found, or reading the registry threw.
            if (addinDllPath == null)
            {
                // The message names only InstallDirectory, even when a suffixed value name was
                // tried.
                System.Windows.Forms.MessageBox.Show("Your Solmeria Source Search installation is broken (couldn't read \\Software\\Solmeria Solutions\\Solmeria Source Search\\InstallDirectory from HKLM or HKCU).  You might need to re-install it.", "Solmeria Source Search", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            // Load the add-in and connect it into the VS IDE.

            Assembly a = Assembly.LoadFrom(addinDllPath);
            // The type name must be exactly "PelneLin.Addin" in the loaded assembly.
            _addin = a.CreateInstance("PelneLin.Addin");
            // The creator is set before OnConnection, so it is already available while the add-in
            // connects.
            _addin.setESSToolWindowCreator(this);
            _addin.OnConnection(_dte, ext_ConnectMode.ext_cm_Startup, null, ref _addinCustom);
            Command.Initialize(this, _addin);

        }
        #endregion Add-in loading

        #region ESSInterfaces.IESSToolWindowCreator

        void ESSInterfaces.IESSToolWindowCreator.CreateESSWpfToolWindow()
        {
            ThreadHelper.ThrowIfNotOnUIThread("CreateESSWpfToolWindow");
            // Window id 0 with create set to true returns the single instance and creates it if it
            // does not exist yet.
            var tw = FindToolWindow(typeof(ESSWpfToolWindow), 0, true);
            if (tw == null || tw.Frame == null)
            {
                // Without a frame there is nothing to hand to the add-in.
                throw new NotSupportedException("Cannot create tool window");
            }
            IVsWindowFrame windowFrame = (IVsWindowFrame)tw.Frame;
            // The add-in fills the frame that the package created.
            onToolWindowCreate2(windowFrame);
        }
        #endregion

        #region AddinIntegrated_File

        /// <summary>
        /// Precondition: the add-in is loaded and _addin is not null.
        /// </summary>
        public System.Windows.Forms.Control onToolWindowCreate1()
        {
            return _addin.onToolWindowCreate1();
        }

        /// <summary>
        /// Precondition: the add-in is loaded and _addin is not null.
        /// </summary>
        public void onToolWindowCreate2(IVsWindowFrame parentFrame)
        {
            _addin.onToolWindowCreate2(parentFrame);
        }
        #endregion AddinIntegrated_File

        #region code to support VS events
        /// <summary>
        /// Called after a solution has been opened & once after a new solution is created.
        /// </summary>
        /// <param name="fNewSolution">True if the solution is created (i.e. C# Project->New...), False if it is loaded (i.e. File -> Open)</param>
        int IVsSolutionEvents.OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            // Fires for both newly created and opened solutions; fNewSolution is not examined.
            if (_addin != null)
                _addin.OnSolutionOpened();
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        /// <summary>
        /// Called after a project is loaded in the solution (e.g. at solution load time or when a "Unload .." project is "reloaded").
        /// </summary>
        int IVsSolutionEvents.OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        int IVsSolutionEvents.OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        int IVsSolutionEvents.OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        int IVsSolutionEvents.OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        int IVsSolutionEvents.OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        int IVsSolutionEvents.OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        int IVsSolutionEvents.OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        int IVsSolutionEvents.OnBeforeCloseSolution(object pUnkReserved)
        {
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        /// <summary>
        /// Called after solution is closed.
        /// </summary>
        int IVsSolutionEvents.OnAfterCloseSolution(object pUnkReserved)
        {
            // Closing a solution does not notify the add-in; only a folder close does.
            return Microsoft.VisualStudio.VSConstants.S_OK;

        }

        /// <summary>
        /// Called after a folder has been opened from within Visual Studio.
        /// </summary>
        /// <param name="folderPath">the opened path</param>
        void IVsSolutionEvents7.OnAfterOpenFolder(string folderPath)
        {
            // Opening a folder is reported to the add-in the same way as opening a solution.
            if (_addin != null)
                _addin.OnSolutionOpened();
            return;
        }

        /// <summary>
        /// Called before a folder is going to be closed within Visual Studio.
        /// </summary>
        /// <param name="folderPath">the path</param>
        void IVsSolutionEvents7.OnBeforeCloseFolder(string folderPath)
        {
            return;
        }

        /// <summary>
        /// Called before a folder is going to be closed within Visual Studio. The shell will call this method if the environment does not prevent it.
        /// </summary>
        /// <param name="folderPath">the path</param>
        /// <param name="pfCancel">point to a variable to indicate whether the close folder operation should be canceled</param>
        void IVsSolutionEvents7.OnQueryCloseFolder(string folderPath, ref int pfCancel)
        {
            return;
        }

        /// <summary>
        /// Called after the folder is closed within Visual Studio.
        /// </summary>
        /// <param name="folderPath">the path</param>
        void IVsSolutionEvents7.OnAfterCloseFolder(string folderPath)
        {
            // The add-in is told of a close only here, for folders.
            if (_addin != null)
                _addin.OnSolutionClosed();
            return;
        }

        /// <summary>
        /// Called after all projects and project items have loaded.
        /// </summary>
        void IVsSolutionEvents7.OnAfterLoadAllDeferredProjects()
        {
            return;
        }
        #endregion code to support VS events
    }
}
