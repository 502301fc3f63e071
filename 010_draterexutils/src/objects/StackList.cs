/*
 * A List used as a stack whose top is the last element. Pop on an empty list returns default(T)
 * instead of throwing, and all List members stay available.
 */
using System.Collections.Generic;


namespace draterex.utils.objects {
    public class StackList<T> : List<T> {

        public void Push(T item) {
            this.Add(item);
        }

        public T Pop() {
            if (Count > 0) {
                T lastValue = this[Count - 1];
                RemoveAt(Count - 1);
                return lastValue;
            } else {
                return default(T);
            }
        }
    }
}
