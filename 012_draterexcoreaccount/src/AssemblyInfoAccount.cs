using draterex.infra.contracts;

namespace draterex.core.account
{
    public partial class AssemblyInfoAccount : IAssemblyInfo
    {
        public string GetAssemblyVersion()
        {
            return typeof(AssemblyInfoAccount).Assembly.GetName().Version.ToString();
        }
    }
}
