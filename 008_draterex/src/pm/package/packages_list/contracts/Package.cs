/*
 * Joins a remote package description with local state: its path, its load status and its installed
 * version.
 */
using draterex.infra.services.pkg.contracts;
using draterex.pm.package.packages_reg.contracts;
using draterex.pm.package.packages_remote.contracts;
using draterex.utils.dynamic;

namespace draterex.pm.package.packages_list.contracts
{
    public class Package : PackageRemote
    {
        #region Properties

        public string Path { get; set; }
        public EnumPackageStatusLoad StatusLoad { get; set; }

        public int VersionInstalled { get; set; }

        #endregion Properties

        /// <summary>
        /// Для сериализации
        /// </summary>
        public Package() { }

        #region Constructor`s

        /// <summary>
        /// One constructor takes a server record and the other a registry record; each passes its
        /// source to ExtendWith on this instance.
        /// </summary>
        public Package(PackageRemote packageRemote)
        {
            this.ExtendWith(packageRemote);
        }

        public Package(PackageReg packageReg)
        {
            this.ExtendWith(packageReg);
        }

        #endregion Constructor`s
    }
}
