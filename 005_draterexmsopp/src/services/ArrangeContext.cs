/*
 * Chooses what an arrange action targets: guides when they are displayed, the selected shapes when
 * more than one is selected and Ctrl is not held, otherwise the slide.
 */
using System.ComponentModel.Composition;
using Microsoft.Office.Core;

using draterex.utils.input;
using draterex.mso.pp.extensions;

namespace draterex.mso.pp.services
{
	public class ArrangeContext
		: IArrangeContext
	{
		[Import]
		private HostPp host { get; set; }

		public ArrangeContextEnum Context
		{
			get
			{
				if (host.Application.DisplayGuides == MsoTriState.msoTrue)
				{
					return ArrangeContextEnum.Guides;
				}
				else
				if (host.IsShapeMultipleSelection() && !Keyboard.IsControlKeyPressed())
				{
					return ArrangeContextEnum.SelectedObjects;
				}
				else
					return ArrangeContextEnum.Slide;
			}
		}
	}
}
