/*
 * Opens a presentation file in the given PowerPoint instance without a window, read-only by
 * default, and closes it on Dispose. The constructor checks that the file exists and loads it at
 * once, so Pres is set or an AppException is thrown.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

using draterex.infra.exceptions;
using draterex.mso.host.extensions;
using draterex.infra.services.logging;

namespace draterex.mso.pp.models
{
	public class HiddenPresentation
		: IDisposable
	{
		private readonly string _path;
		private readonly MsoTriState _readOnly;
		private readonly Application _host;

		public Presentation Pres { get; private set; }

		public HiddenPresentation(Application host, string path, bool readOnly = true)
		{
			if (!System.IO.File.Exists(path)) throw new AppException("invalid presention path: " + path);
			_host = host;
			_path = path;
			_readOnly = readOnly.ToTri();
			Load();
		}

		private void Load()
		{
			try
			{
				// The last two arguments leave the presentation titled and without a window.
				Pres = _host.Presentations.Open(_path, _readOnly, MsoTriState.msoFalse, MsoTriState.msoFalse);
			}
			catch (Exception ex)
			{
				throw new AppException("Access denied for path " + _path + ", error: " + ex.Message);
			}
		}

		#region IDisposable

		public void Dispose()
		{
			// Close failures are swallowed and Pres is cleared either way, so a second Dispose
			// does nothing.
			try
			{
				if (Pres != null) Pres.Close();
			}
			catch (Exception)
			{
			}
			finally
			{
				Pres = null;
			}
		}

		#endregion IDisposable
	}
}
