using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

using draterex.infra.exceptions;
using draterex.mso.host;
using draterex.mso.pp.extensions;

namespace draterex.mso.pp
{
	[Export]
	public class HostPp
		: HostBase, IRunOnStartedPp, IDisposable
	{
		public Application Application { get; private set; }

		public void RunOnStartedPp(Application app)
		{
			// A null host throws at once, so every later member can rely on Application being set.
			Application = app ?? throw new AppException("host object is null");

			// The host version string is built from version and build, for example "16.0" plus "."
			// plus the build number.
			Init(app.Version + "." + app.Build);
			// The lambdas read Application on each call, so after Dispose clears it they report no
			// open documents and no window (IntPtr.Zero).
			HasOpenDocs = () => Application?.GetPresentationActive() != null;
			GetWindowHandle = () => (IntPtr)(Application?.HWND ?? 0);

		}

		#region IDisposable

		public void Dispose()
		{
			if (Application != null)
				Application = null;
		}

		#endregion IDisposable
	}
}
