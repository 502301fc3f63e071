/*
 * Describes a package asset by its Type, which validation requires to be set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace draterex.pm.package.packages_reg.contracts
{
    public class PackageRegAsset
    {
        [Required]
        public PackageAssetType Type { get; set; }
    }
}
