/*
 * Wraps a single value. ToString gives the value's text, or an empty string when the value is
 * null.
 */
namespace draterex.utils.objects {
    public class ValueDto<T> {

        public T Value { get; set; }

        public override string ToString() {
            return Value != null ? Value.ToString() : "";
        }

        public ValueDto() {

        }

        public ValueDto(T val) {
            Value = val;
        }
    }
}
