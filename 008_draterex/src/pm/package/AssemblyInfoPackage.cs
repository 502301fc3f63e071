/*
 * Reports the version of the assembly that holds this class as a dotted string, such as 1.2.0.0.
 */
using draterex.infra.contracts;
using System;
using System.Reflection;

namespace draterex.pm.package
{
    public class AssemblyInfoPackage : IAssemblyInfo
    {
        public string GetAssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
