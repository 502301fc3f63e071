/*
 * Holds package metadata for data-annotation validation and JSON serialization; four string
 * properties must be set for validation to pass.
 */
using draterex.infra.constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace draterex.pm.package.contracts
{
	public class PackageSubmitInfo
	{
		[Required]
		public string FileName { get; set; }

		[Required]
		public string Id { get; set; }

		[Required]
		public string Name { get; set; }

		[Required]
		public string Slug { get; set; }

		public string Description { get; set; }

		public string[] Dependencies { get; set; }

		/// <summary>
		/// StringEnumConverter writes Type by name, such as "pack_icons", and reads that name back.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public EnumPackageType Type { get; set; }

		public EnumHost Host { get; set; }
	}
}
