using System;
using System.ComponentModel.Composition;

namespace draterex.mso.ui {
    /// <summary>
    /// Marks a class as a MEF export under the UxElement contract. Because it is a metadata
    /// attribute, its public properties (parent type, sort index, begin-group flag) travel with the
    /// export as metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ParentAttribute : ExportAttribute {
        public ParentAttribute(Type parent, bool beginGroup = false) : base(typeof(UxElement)) {
            // A null parent leaves ParentType at its default of null.
            if (parent != null) {
                ParentType = parent;
            }
            BeginsGroup = beginGroup;
        }

        /// <summary>
        /// With this constructor BeginsGroup stays false; with the first one SortIndex stays 0.
        /// </summary>
        public ParentAttribute(Type parentType, int sortOrder) : base(typeof(UxElement)) {
            if (parentType != null) {
                ParentType = parentType;
            }
            SortIndex = sortOrder;
        }

        public ParentAttribute(Type parent, int sortOrder, bool beginGroup) : base(typeof(UxElement)) {
            if (parent != null) {
                ParentType = parent;
            }
            SortIndex = sortOrder;
            BeginsGroup = beginGroup;
        }

        public Type ParentType { get; private set; }
        public int SortIndex { get; set; }
        public bool BeginsGroup { get; set; }
    }
}
