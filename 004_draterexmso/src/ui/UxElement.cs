/*
 * Base class for ribbon XML elements. It supplies the id, equality by Id alone, and attribute
 * helpers that return null when a value or delegate is absent, so the XElement constructor leaves
 * that attribute out. Callback helpers write an attribute that names the callback method the
 * ribbon should call, using the enum member's name.
 */
using System;
using System.Xml.Linq;
using draterex.mso.ui.constants;
using draterex.utils.text;

namespace draterex.mso.ui {
    public abstract class UxElement {
        protected XNamespace ns = ConstantsNs.CUI_NS;
        public UxElement() {
            // The "n" Guid format gives 32 hex digits without hyphens, so ids look like "c_"
            // followed by 32 hex characters and differ for each instance.
            Id = string.Format("c_{0:n}", Guid.NewGuid());
        }

        /// <summary>
        /// The id is taken as given. A null id makes Equals and GetHashCode throw
        /// NullReferenceException.
        /// </summary>
        public UxElement(string id) {
            Id = id;
        }
        public virtual XElement GetXElement() => null;
        public string Id { get; set; }
        public string ParentId { get; set; }
        public int SortIndex { get; set; }
        public bool BeginsGroup { get; set; }
        /// <summary>
        /// Equality is by Id only, using ordinal, case-sensitive comparison. GetHashCode follows
        /// the same rule so the two agree in hash collections.
        /// </summary>
        public override bool Equals(object obj) {
            UxElement other = obj as UxElement;
            if (other == null) return false;
            else return this.Id.Equals(other.Id);
        }
        public override int GetHashCode() {
            return this.Id.GetHashCode();
        }
        protected virtual XAttribute GetId() => new XAttribute("id", Id);
        protected XAttribute GetAttr(string key, string val) => val.HasValue() ? new XAttribute(key, val) : null;
        /// <summary>
        /// XAttribute writes a bool through XML conversion as "true" or "false". The enum overloads
        /// below write the member name.
        /// </summary>
        protected XAttribute GetAttr(string key, bool? val) => val.HasValue ? new XAttribute(key, val) : null;
        protected XAttribute GetAttr(string key, int? val) => val.HasValue ? new XAttribute(key, val.ToString()) : null;
        protected XAttribute GetAttr(string key, EnumSize? size) => size.HasValue ? new XAttribute(key, size.ToString()) : null;
        protected XAttribute GetAttr(string key, EnumAlign? val) => val.HasValue ? new XAttribute(key, val.ToString()) : null;
        protected XAttribute GetAttr(string key, EnumLayoutExpand? val) => val.HasValue ? new XAttribute(key, val.ToString()) : null;
        /// <summary>
        /// Example: EnumCallbacks.GetLabel with isUsed true gives getLabel="GetLabel". The
        /// attribute name is camel-cased and the value is the enum member name.
        /// </summary>
        protected XAttribute GetCallback(EnumCallbacks callback, bool isUsed) => isUsed ? new XAttribute(GetCamelCasedCallback(callback), callback) : null;
        /// <summary>
        /// The delegate overloads emit the callback only when the delegate is non-null. The
        /// delegate itself is never stored here.
        /// </summary>
        protected XAttribute GetCallback(EnumCallbacks callback, Action fn) => GetCallback(callback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, Func<bool> fn) => GetCallback(callback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, Func<int> fn) => GetCallback(callback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, Func<string> fn) => GetCallback(callback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, Func<int, string> fn) => GetCallback(callback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, Func<int, stdole.IPictureDisp> fn) => GetCallback(callback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, Func<int, System.Drawing.Bitmap> fn) => GetCallback(callback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, string attrName, bool isUsed) => isUsed ? new XAttribute(attrName, callback) : null;
        protected XAttribute GetCallback(EnumCallbacks callback) => new XAttribute(GetCamelCasedCallback(callback), callback);
        /// <summary>
        /// Routed form: the attribute is named after callback but points to routedCallback. For
        /// example, OnAction routed to ToggleOnAction gives onAction="ToggleOnAction".
        /// </summary>
        protected XAttribute GetCallback(EnumCallbacks callback, EnumCallbacks routedCallback) => new XAttribute(GetCamelCasedCallback(callback), routedCallback);
        protected XAttribute GetCallback(EnumCallbacks callback, EnumCallbacks routedCallback, bool isCallbackUsed) => isCallbackUsed ? new XAttribute(GetCamelCasedCallback(callback), routedCallback) : null;
        protected XAttribute GetCallback(EnumCallbacks callback, EnumCallbacks routedCallback, Action<bool> fn) => GetCallback(callback, routedCallback, fn != null);
        protected XAttribute GetCallback(EnumCallbacks callback, string attrName, Action<string, int> fn) => GetCallback(callback, attrName, fn != null);
        private string GetCamelCasedCallback(EnumCallbacks callback) {
            string val = callback.ToString();
            return char.ToLowerInvariant(val[0]) + val.Substring(1);
        }
    }
}
