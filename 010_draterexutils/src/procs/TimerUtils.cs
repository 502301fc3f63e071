using System;
using System.Windows.Forms;

namespace draterex.utils.procs {
    public static class TimerUtils {

        /// <summary>
        /// Runs the action once, after the given delay, on the UI thread that calls this.
        /// </summary>
        public static void SetTimeout(int milliseconds, Action action) {
            var timer = new Timer { Interval = milliseconds };
            timer.Tick += (s, e) => {
                timer.Stop();
                timer.Dispose();
                action();
            };
            timer.Start();
        }
    }
}
