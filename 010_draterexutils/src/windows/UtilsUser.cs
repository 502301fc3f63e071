using System;

namespace draterex.utils.windows {
    public static class UtilsUser {

        /// <summary>
        /// The name of the user signed in to the machine; stays the same from run to run.
        /// </summary>
        public static string GetWindowsUser() {
            return Environment.UserName;
        }
    }
}
