/*
 * Declares an asynchronous operation that acts on a file path and a name.
 */
using System.Threading.Tasks;

namespace draterex.pp.templates.template_apply
{
	public interface IDocResetService
	{
		Task Run( string filePath, string name);
	}
}
