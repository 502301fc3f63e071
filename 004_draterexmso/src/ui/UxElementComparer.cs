using System.Collections.Generic;

namespace draterex.mso.ui {
    public class UxElementComparer : EqualityComparer<UxElement> {
        /// <summary>
        /// Equality looks only at Id, and so does the hash.
        /// </summary>
        public override bool Equals(UxElement x, UxElement y) {
            if (x == y) return true;
            if (x == null || y == null) return false;
            return x.Id == y.Id;
        }

        /// <summary>
        /// Two elements with equal Id and different ParentId compare equal and hash alike, so
        /// hash-based collections keep one of them.
        /// </summary>
        public override int GetHashCode(UxElement obj) {
            if (obj == null) return 0;
            return obj.Id.GetHashCode();
        }
    }
}
