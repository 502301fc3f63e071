/*
 * Reports the version number of the assembly that holds this class, as text.
 */
using draterex.infra.contracts;

namespace draterex.pm.version
{
    public class AssemblyInfoVersion: IAssemblyInfo
    {
        public string GetAssemblyVersion()
        {
            return typeof(AssemblyInfoVersion).Assembly.GetName().Version.ToString();
        }
    }
}
