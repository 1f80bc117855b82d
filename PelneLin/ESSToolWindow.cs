/*
 * Wraps a Visual Studio tool window frame so it can be shown or hidden, and hands a command target
 * to the shell's selection tracker as the value of the result-list element. The frame constructor
 * stores the frame first, then calls initSelectionTracking, which reaches the tracker through the
 * frame's own service provider. GetService queries any COM service provider directly by GUID and
 * returns the runtime object for the service.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
using System.Runtime.InteropServices;

namespace PelneLin
{
	public class ESSToolWindow
	{
        private IVsWindowFrame window;

		public ESSToolWindow(IVsWindowFrame frame, object cmdTarget)
		{
			this.window = frame;
			// This runs after the frame is stored, because initSelectionTracking does nothing
			// while window is null.
			this.initSelectionTracking(cmdTarget);
        }

		public ESSToolWindow(EnvDTE80.DTE2 dte, System.Reflection.Assembly asm, object addInInstance,  object cmdTarget, string caption, string guidStr, ref object form, string formTypeName, Type formType)
		{
			
		}

		public void initSelectionTracking(object cmdTarget)
		{
            if (this.window != null)
			{
				object htw;
				window.GetProperty((int)__VSFPROPID.VSFPROPID_SPFrame, out htw);
				
				Microsoft.VisualStudio.OLE.Interop.IServiceProvider oProvider = htw as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
				if (oProvider != null)
				{
					ServiceProvider provider = new ServiceProvider(oProvider);
					IVsTrackSelectionEx tracker = provider.GetService(typeof(SVsTrackSelectionEx)) as IVsTrackSelectionEx;
					if (tracker != null)
						tracker.OnElementValueChange((uint)VSConstants.VSSELELEMID.SEID_ResultList, 0, cmdTarget);
				}
			}
		}
		
		public void SetTabPicture(object iPicture)
		{
		}
		
		public void Show()
		{
			window.Show();
		}
		
		public void SetVisible(bool IsVisible)
		{
			// ShowNoActivate makes the window visible without moving keyboard focus into it.
			if (IsVisible)
				window.ShowNoActivate();
			else
				window.Hide();
		}
		
		public void FixSize()
		{
			
		}
		
		public object GetService(object serviceProvider, Type type) {
			return GetService(serviceProvider, type.GUID);
		}
		
		public object GetService(object serviceProvider, Guid guid) {
			object service = null;
			var sp = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)serviceProvider;
			IntPtr pUnk;
			var sid = guid;
			var riid = sid;
			// The service GUID is passed as both the service id and the interface id, so the
			// requested interface is the one whose GUID names the service.
			var hr = sp.QueryService(ref sid, ref riid, out pUnk);
			// Any result other than S_OK throws. S_OK with a null pointer returns null.
			if (hr != VSConstants.S_OK)
				Marshal.ThrowExceptionForHR(hr);
			else if (!pUnk.Equals(IntPtr.Zero))
			{
				service = Marshal.GetObjectForIUnknown(pUnk);
				// The runtime wrapper holds its own reference, so the reference handed out by
				// QueryService is released here.
				Marshal.Release(pUnk);
			}

			return service;
		}
	}
}
