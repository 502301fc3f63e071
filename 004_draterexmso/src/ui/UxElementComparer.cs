using System.Collections.Generic;

namespace draterex.mso.ui {
    public class UxElementComparer : EqualityComparer<UxElement> {
        /// <summary>
        /// Equality looks only at Id, but the hash also mixes in ParentId.
        /// </summary>
        public override bool Equals(UxElement x, UxElement y) {
            if (x == y) return true;
            if (x == null || y == null) return false;
            return x.Id == y.Id;
        }

        /// <summary>
        /// Two elements with equal Id and different ParentId compare equal but can hash
        /// differently, so hash-based collections may keep both. A null ParentId hashes as 71.
        /// </summary>
        public override int GetHashCode(UxElement obj) {
            if (obj == null) return 0;
            int hashParentId = obj.ParentId == null ? 71 : obj.ParentId.GetHashCode();
            int hashCode = obj.Id.GetHashCode();
            return hashParentId ^ hashCode;
        }
    }
}
