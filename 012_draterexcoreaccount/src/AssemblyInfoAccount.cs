using draterex.core.contracts;

namespace draterex.core.account
{
    public partial class AssemblyInfoAccount : IAssemblyInfo
    {
    }
}
