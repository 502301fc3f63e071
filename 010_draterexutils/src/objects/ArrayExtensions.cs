/*
 * Copies the tail of a string array, starting at a given index.
 */
using System;

namespace draterex.utils.objects {
    public static class ArrayExtensions {

        public static string[] SubArray(this string[] sourceArr, int sourceIndexStart) {
            // For ["a","b","c"], start 1 gives ["b","c"], start 3 gives an empty array, and start
            // 4 makes len negative and throws. A negative start makes Array.Copy throw.
            var len = sourceArr.Length - sourceIndexStart;
            if (len >= 0) {
                string[] destinationArray = new string[len];

                if (len > 0) {
                    Array.Copy(sourceArr, sourceIndexStart, destinationArray, 0, len);
                }
                return destinationArray;
            } else {
                throw new Exception($"No parameters found to copy after position: {sourceIndexStart}");
            }
        }
    }
}
