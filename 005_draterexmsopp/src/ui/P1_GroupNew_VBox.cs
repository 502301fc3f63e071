/*
 * Box element under P10_GroupSlidesLayout with index 20, set to the horizontal box style.
 */
using System.ComponentModel.Composition;

using draterex.mso.ui;
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	[Parent(typeof(P10_GroupSlidesLayout), 20)]
	public class P1_GroupNew_VBox
		: UxElementBox
	{
		public P1_GroupNew_VBox()
			: base()
		{
			BoxStyle = EnumBoxStyle.horizontal;
		}
	}
}
