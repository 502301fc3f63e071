using System;
using System.ComponentModel.Composition;

namespace draterex.mso.ui {
    /// <summary>
    /// As a MEF export under UxElement, this also carries ParentType, SortIndex and BeginsGroup as
    /// export metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class Parent : ExportAttribute {
        /// <summary>
        /// A null parent leaves ParentType null, and SortIndex defaults to 0.
        /// </summary>
        public Parent(Type parent, bool beginGroup = false) : base(typeof(UxElement)) {
            if (parent != null) {
                ParentType = parent;
            }
            BeginsGroup = beginGroup;
        }

        /// <summary>
        /// BeginsGroup stays false with this overload.
        /// </summary>
        public Parent(Type parentType, int sorIndex) : base(typeof(UxElement)) {
            if (parentType != null) {
                ParentType = parentType;
            }
            SortIndex = sorIndex;
        }

        public Parent(Type parent, int sorIndex, bool beginGroup) : base(typeof(UxElement)) {
            if (parent != null) {
                ParentType = parent;
            }
            SortIndex = sorIndex;
            BeginsGroup = beginGroup;
        }

        public Type ParentType { get; private set; }
        public int SortIndex { get; set; }
        public bool BeginsGroup { get; set; }
    }
}
