/*
 * Holds the data model for one registered package, with its load and install states as enums and
 * its host as EnumHost.
 */
using draterex.infra.constants;

namespace draterex.core.services.reg.models {
    /// <summary>
    /// The explicit numbers fix how an integer maps to a member. For example, casting 3 gives Error
    /// and casting 4 gives NotFound.
    /// </summary>
    public enum PackageStatusLoad {
        On = 0,
        Off = 1,
        Error = 3,
        NotFound = 4
    }

    /// <summary>
    /// These members take the implicit values 0 to 3 in declaration order.
    /// </summary>
    public enum PackageStatusInstall {
        None,
        Installed,
        Error,
        NotFound,
    }

    public class PackageReg {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string PathDev { get; set; }
        public int Mode { get; set; }
        public PackageStatusLoad StatusLoad { get; set; }
        public string Lic { get; set; }
        public int VersionInstalled { get; set; }
        public EnumHost Host { get; set; }
    }
}
