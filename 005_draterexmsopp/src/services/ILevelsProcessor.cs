using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace draterex.mso.pp.services
{
    /// <summary>
    /// Provides a uniform, one-decimal outline and level hierarchy.
    /// </summary>
    public interface ILevelsProcessor
    {
        /// <summary>
        /// Assign a formatting style to the target shape
        /// Normal ver 3.09
        /// </summary>
        /// <param name="sourceShape">
        /// If the shape is in Buildup or follows, clone its text formatting
        /// Otherwise use the style assigned to the Level property for the shape
        /// </param>
        /// <param name="target">the txt range to be styled</param>
        /// <param name="level">the level of the target</param>
        /// <param name="setFontSize">resize the font?</param>
        /// <param name="setLevel">Level Property Available?</param>
        /// <param name="setSpacing">Spacing objects?</param>
        void ApplyLevelStyle(Shape sourceShape, TextRange2 target, int level, bool setFontSize = false, bool setLevel = true, bool setSpacing = false);

        /// <summary>
        /// Promote Demote to tame an outline using shape.TextFrame2.TextRange.
        /// and Apply level paragraph formats with shape PH.
        /// </summary>
        /// <remarks>
        /// If the paragraph is bulleted, demote will instead assign the same paragraph level formatting as the preceding
        /// paragraph, but use the next bullet format shown on the active slide. When bullets are exhausted,
        /// a different character or image can be used as the bullet for the new level, or the paragraph
        /// can be demoted recursively until it is aligned with the left corner of the text container.
        /// </remarks>
        /// <param name="shapeContainer">A text frame container</param>
        /// <param name="levelCommand">Message dispatch</param>
        void LevelText(Shape shapeContainer, IndentDirection levelCommand);
    }
}
