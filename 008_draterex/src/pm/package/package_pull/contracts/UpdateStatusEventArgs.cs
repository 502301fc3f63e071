/*
 * Carries one install status change; Error holds a failure message and is otherwise null.
 */
using System;

namespace draterex.pm.package.package_pull.contracts
{
	public class UpdateStatusEventArgs : EventArgs
	{
		public UpdateStatusEnum UpdateStatus { get; set; }
		public string Error { get; set; }
	}
}
