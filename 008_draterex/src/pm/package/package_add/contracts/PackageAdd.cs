using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

using draterex.infra.constants;
using draterex.pm.package.contracts;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace draterex.pm.package.package_add.contracts
{
    /// <summary>
    /// The manifest's XML root element must be named Package to be read as this type.
    /// </summary>
    [XmlRoot("Package")]
    public class PackageAdd
    {
        /// <summary>
        /// Id is a GUID that identifies the package uniquely, and remains uniqure between versions/fix/exes etc.
        /// </summary>
        [Required]
        public string Id { get; set; }

        /// <summary>
        /// Type of the package
        /// </summary>
        [Required] [JsonConverter(typeof(StringEnumConverter))]
        public EnumPackageType Type { get; set; }

        /// <summary>
        /// Host of the package
        /// </summary>
        [Required]
        [JsonConverter(typeof(StringEnumConverter))]
        public EnumHost Host { get; set; }

        /// <summary>
        /// Name of the package
        /// </summary>
        [Required] public string Name { get; set; }

        /// <summary>
        /// Description of the package
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Optional file name, resolved relative to the manifest's folder. When empty, the package
        /// registers with its folder as its path.
        /// </summary>
        public string MainFileName { get; set; }
    }
}
