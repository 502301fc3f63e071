/*
 * Declares a package record type for add-ins that carries no data or behaviour.
 */
namespace draterex.pm.package.packages_reg.contracts
{
    public class PackageRegAddin
    {
    }
}
