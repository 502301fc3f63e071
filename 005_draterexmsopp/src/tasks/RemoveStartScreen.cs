/*
 * At PowerPoint startup, for major version 15 only, sets DisableBootToOfficeStart to 1 under the
 * Options key unless it already is, logging any failure.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;

using draterex.mso.constants;
using draterex.mso.host;
using draterex.infra.services.logging;
using Microsoft.Win32;

namespace draterex.mso.pp.tasks
{
	[PartNotDiscoverable]
	public class RemoveStartScreen
		: IRunOnStartedPp
	{
		public int Order { get => 100; }

		#region IRunOnStartedPp

		public void Dispose()
		{
		}

		public void RunOnStartedPp(Application application)
		{
			var key = $"{ConstMsoReg.REG_KEY_OFFICE}\\PowerPoint\\Options";
			var value = "DisableBootToOfficeStart";

			// GetValue yields 0 when the value is absent, and the as int? cast turns a non-integer
			// value into 0.
			if (MsoHost.HostVersion.Major == 15 && ((Registry.GetValue(key, value, 0) as int? ?? 0) != 1))
				try
				{
					Registry.SetValue(key, value, 1);
				}
				catch (Exception ex)
				{
					Log.Error(ex);
				}
		}

		#endregion IRunOnStartedPp
	}
}
