/*
 * One package entry as read from the user/packages API: its id, name, host, type, integer version,
 * category, file name and publication flags.
 */
using draterex.infra.constants;
using draterex.pm.package.contracts;
using System;

namespace draterex.pm.package.packages_remote.contracts
{
	public class PackageRemote
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public EnumHost Host { get; set; }
		public EnumPackageType Type { get; set; }
		public int Version { get; set; }
		public string Category { get; set; }
		public string FileName { get; set; }
		public bool IsPublished { get; set; }
		public bool IsPrivate { get; set; }
		public bool IsOwn { get; set; }
	}
}
