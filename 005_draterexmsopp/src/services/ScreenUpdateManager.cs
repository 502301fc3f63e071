/*
 * Finds the PowerPoint frame window and stops or resumes its painting through Win32 calls. The
 * default constructor picks the frame class name from the host's major version and throws if the
 * version is unlisted or no window is found. LockWindowUpdate and UnlockWindowUpdate are meant to
 * be called as a pair, and both log errors instead of throwing.
 */
using System;
using draterex.mso.host;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.utils.pinvoke;

namespace draterex.mso.pp.services
{
	public class ScreenUpdateManager
	{
		#region declarations

		private IntPtr HWND { get; set; } = IntPtr.Zero;

		#endregion declarations

		#region constructors

		public ScreenUpdateManager()
		{
			switch(MsoHost.HostVersion.Major)
			{
				case 8:
					HWND = User32.FindWindowByClass("PP97FrameClass", IntPtr.Zero);
					break;
				case 9:
					HWND = User32.FindWindowByClass("PP9FrameClass", IntPtr.Zero);
					break;
				case 10:
					HWND = User32.FindWindowByClass("PP10FrameClass", IntPtr.Zero);
					break;
				case 11:
					HWND = User32.FindWindowByClass("PP11FrameClass", IntPtr.Zero);
					break;
				case 12:
					HWND = User32.FindWindowByClass("PP12FrameClass", IntPtr.Zero);
					break;
				// Versions 14 to 17 share one frame class name.
				case 14:
				case 15:
				case 16:
				case 17:
					HWND = User32.FindWindowByClass("PPTFrameClass", IntPtr.Zero);
					break;
				default:
					throw new AppException($"Version not supported: {MsoHost.HostVersion.Major}");
			}

			if (HWND == IntPtr.Zero)
			{
				throw new AppException("Unable to get the PowerPoint Window handle");
			}
		}

		public ScreenUpdateManager(int hwnd)
		{
			HWND = (IntPtr)hwnd;
		}


		#endregion constructors

		public void LockWindowUpdate()
		{
			try
			{
				var ok = User32.LockWindowUpdate(HWND);
				// LockWindowUpdate returns zero on failure, for example when another window
				// already holds the lock, since Win32 allows only one locked window at a time.
				if (ok == 0)
				{
					throw new AppException("Unable to set a PowerPoint window lock");
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex);
			}
		}

		public void UnlockWindowUpdate()
		{
			try
			{
				// Passing IntPtr.Zero releases whichever window is locked, then UpdateWindow
				// repaints the frame.
				User32.LockWindowUpdate(IntPtr.Zero);
				User32.UpdateWindow(HWND);
			}
			catch (Exception ex)
			{
				Log.Error(ex);
			}
		}
	}
}
