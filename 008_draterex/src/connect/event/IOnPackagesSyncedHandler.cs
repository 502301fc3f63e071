/*
 * Declares one asynchronous callback that receives an array of Package values.
 */
using draterex.pm.package.packages_list.contracts;
using System.Threading.Tasks;

namespace draterex.connect.@event
{
	internal interface IOnPackagesSyncedHandler
	{
		Task OnPackagesSyncedAsync(Package[] packages);
	}
}
