/*
 * Mutable row and column pair; the empty constructor leaves both at zero.
 */
namespace draterex.mso.host.models
{
	public class CellAddress
	{
		public int Row { get; set; }
		public int Col { get; set; }

		public CellAddress()
		{

		}
	}
}
