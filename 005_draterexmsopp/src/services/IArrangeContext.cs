using System.ComponentModel;
using System.ComponentModel.Composition;

namespace draterex.mso.pp.services
{
    /// <summary>
    /// Determines what is arranged: the slide, selected objects, guides, etc.
    /// </summary>
    public enum ArrangeContextEnum
    {
        /// <summary>
        /// Each Description is the label shown to users for that context.
        /// </summary>
        [Description("Slide")]
        Slide,

        [Description("Selected Objects")]
        SelectedObjects,

        /// <summary>
        /// GuidesMaster and Guides differ only in scope; Guides covers all guides.
        /// </summary>
        [Description("Guides Master")]
        GuidesMaster,

        [Description("Guides All")]
        Guides
    }

    /// <summary>
    /// Access to context-dependent Arrange commands
    /// </summary>
    [InheritedExport(typeof(IArrangeContext))]
    public interface IArrangeContext
    {
        /// <summary>
        /// Read-only, so implementations choose the context and callers only read it.
        /// </summary>
        ArrangeContextEnum Context { get; }
    }
}
