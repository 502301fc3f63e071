using draterex.mso.ui;
using System.ComponentModel.Composition;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.shell;
using Microsoft.Office.Interop.PowerPoint;
using draterex.mso.pp.events;

namespace draterex.mso.pp.ui
{
    /// <summary>
    /// Produces a custom ribbon tab for the active PowerPoint Host.
    /// </summary>
    [Parent(typeof(A121_RnTabs), 2)]
    public class P_TabRibbon : UxControlTab, IRunOnPresChanged
    {
        private readonly HostPp host;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="host">
        /// The (only one) instance of HostPp created by MSO
        /// </param>
        [ImportingConstructor]
        public P_TabRibbon(HostPp host)
        {
            // Kept from the MEF import; the host is the single HostPp instance.
            this.host = host;
            // Handle the rendering events with delegates.
            // These are on the base class 
            GetVisible = HandleGetVisible;
            // The base class calls these delegates when the ribbon renders the tab.
            GetLabel = HandleGetLabel;
        }

        /// <summary>
        /// The tab is always shown, whatever the presentation state.
        /// </summary>
        private bool HandleGetVisible()
        {
            return true;
        }

        private string HandleGetLabel()
        {
            // The add-in name, upper-cased only where the host uses capital tab labels.
            var label = draterex.mso.MsoHost.RibbonName;
            return draterex.mso.host.HostBase.HasUppercaseRibbonTabs ? label.ToUpper() : label;
        }

        /// <summary>
        /// Redraws the ribbon tab.
        /// </summary>
        /// <param name="pres">Provides the new host selection context.</param>
        public override void RunOnPresChange(Presentation pres)
        {
            // Makes the ribbon ask again for label and visibility after the presentation changes.
            Invalidate();
        }
    }
}
