using System.Reflection;
using draterex.utils.dynamic;

namespace draterex.core.services.reg
{
    public static partial class Reg
    {
        /// <summary>
        /// The key named after the assembly, the same one GetKeyValues reads.
        /// </summary>
        private static string GetAssemblyKeyPath(Assembly assembly)
        {
            return assembly.GetAssemblyName();
        }
    }
}
