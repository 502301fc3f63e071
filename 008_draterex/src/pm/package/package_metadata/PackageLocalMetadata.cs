/*
 * Reads an add-in's identity from its main .dll and checks it before packaging. The constructor
 * records the path, rejects a missing file or a name not ending in .dll, loads the assembly to
 * fill Id, Title, Description, Slug and Host from its attributes, and then validates. Any failure
 * comes out as an exception, so an instance that finishes construction has passed validation.
 * Version stays 0 until submission writes the server-assigned number into it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using draterex.infra.constants;
using draterex.pm.package.contracts;
using draterex.utils.dynamic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace draterex.pm.package.package_metadata
{
    public class PackageLocalMetadata
    {
        public PackageLocalMetadata(string mainFilePath)
        {
            // The path fields are set before the existence check, so they are computed even for a
            // missing file; PackageFolder is the folder the addin.json lookup reads from.
            MainFilePath = mainFilePath;
            MainFileName = Path.GetFileName(mainFilePath);
            PackageFolder = Path.GetDirectoryName(mainFilePath);

            if (!File.Exists(mainFilePath))
            {
                throw new FileNotFoundException("Package main file not found", mainFilePath);
            }

            // The check is case-insensitive through ToLower, so Addin.DLL is accepted, and any
            // other extension is rejected before the assembly is loaded.
            if (!MainFileName.ToLower().EndsWith(".dll"))
                throw new NotSupportedException("Unsupported package main file type: " + MainFileName);

            CollectMetadataFromDll();

            ValidateMetadata();
        }

        #region Ignored For Serialization

        /// <summary>
        /// Newtonsoft.Json leaves these local paths out of serialized metadata, while the get-only
        /// MainFileName is still written.
        /// </summary>
        [JsonIgnore]
        public string MainFilePath { get; }

        [JsonIgnore]
        public string PackageFolder { get; set; }

        #endregion Ignored For Serialization

        #region Collected From Assembly Addin.dll

        [Required]
        public string MainFileName { get; }

        [Required]
        public string Id { get; set; }

        [Required]
        public string Title { get; set; }

        [Required]
        public string Description { get; set; }

        [Required]
        public string Slug { get; set; }

        /// <summary>
        /// StringEnumConverter writes the enum's name rather than its number.
        /// </summary>
        [Required]
        [JsonConverter(typeof(StringEnumConverter))]
        public EnumHost Host { get; set; }

        [Required]
        [JsonConverter(typeof(StringEnumConverter))]
        public EnumPackageType Type { get; set; }

        public int Version { get; set; }

        #endregion Collected From Assembly Addin.dll
        
        private void CollectMetadataFromDll()
        {
            // Assembly.LoadFile loads the exact file at MainFilePath into the current process.
            // Host is the product attribute text converted by ToEnum, and Type is fixed to addin
            // whatever the assembly holds.
            var asm = Assembly.LoadFile(MainFilePath);

            Id = asm.GetAsmGuid();
            Title = asm.GetAsmTitle();
            Description = asm.GetAsmDescription();
            Slug = asm.GetAsmTrademark();
            Host = asm.GetAsmProduct().ToEnum<EnumHost>();
            Type = EnumPackageType.addin;
        }

        private void CollectMetadataFromPackageXml()
        {
        }

        private PackageSubmitInfo CollectMetadataFromAddinJson()
        {
            var addinJsonFilePath = Path.Combine(PackageFolder, ADDIN_INFO_FILE_NAME);

            if (!File.Exists(addinJsonFilePath))
                throw new FileNotFoundException("Addin json not found", addinJsonFilePath);

            var json = File.ReadAllText(addinJsonFilePath);
            return JsonConvert.DeserializeObject<PackageSubmitInfo>(json) ?? throw new ArgumentNullException("addinSubmitInfo");
        }

        private void ValidateMetadata()
        {
            // With validateAllProperties true, every Required property is tested, and Required
            // rejects empty strings as well as null, so an empty Title fails here. All errors are
            // joined with "; " into one message.
            var context = new ValidationContext(this, serviceProvider: null, items: null);
            var results = new System.Collections.Generic.List<ValidationResult>();

            var isValid = Validator.TryValidateObject(this, context, results, validateAllProperties: true);

            if (!isValid)
            {
                throw new Exception("Package metadata validation failed: " + string.Join("; ", results.Select(r => r.ErrorMessage)));
            }

            // Undefined passes the Required check as an enum value, so it is rejected separately
            // here.
            EnumHost[] unsupportedHosts = new EnumHost[] { EnumHost.Undefined };

            // For example, with Host Undefined the message lists every other EnumHost value,
            // comma-separated, as the supported set.
            if (unsupportedHosts.Contains(Host))
                throw new Exception($"Unsupported Host: {Host}. Supported hosts are: {string.Join(", ", System.Enum.GetValues(typeof(EnumHost)).Cast<EnumHost>().Where(h => !unsupportedHosts.Contains(h)))}");
        }

        /// <summary>
        /// The add-in JSON file is expected next to the main .dll.
        /// </summary>
        private const string ADDIN_INFO_FILE_NAME = "addin.json";
    }
}
