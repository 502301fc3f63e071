/*
 * Holds ribbon controls in one static dictionary keyed by control id. Add throws on a repeated id.
 * Get returns the first control whose exact runtime type matches, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace draterex.mso.ui.server
{
	public static class CustomUiRegistry
	{
		internal static Dictionary<string, UxControl> Registry { get; } = new Dictionary<string, UxControl>();

		internal static UxControl Add(this UxControl control)
		{
			if (Registry.ContainsKey(control.Id))
			{
				throw new Exception("Add: duplicate control id: " + control.Id);
			}
			Registry.Add(control.Id, control);
			return control;
		}

		public static UxControl Get(Type type)
		{
			return Registry.Values.FirstOrDefault(c => c.GetType() == type);
		}
	}

}
