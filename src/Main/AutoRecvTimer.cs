/*
 * Raises CallUp at most once per clock minute, on a schedule checked every five seconds, and
 * defers it while IsLock is set.
 */
using System;
using System.Windows.Forms;

namespace GalvoLin.Src.Main {
    public class AutoRecvTimer {

        private readonly Timer timer;

        public int Interval { get; set; }
        public int WaitTime { get; set; }
        public DateTime LastTime { get; private set; }

        public bool Enabled {
            get { return timer.Enabled; }
            set { timer.Enabled = value; }
        }
        public bool IsLock { get; set; }
        public bool IsReserved { get; private set; }

        public AutoRecvTimer() {
            Interval = 60;
            WaitTime = 5;
            LastTime = DateTime.MinValue;

            this.timer = new Timer();
            this.timer.Interval = 5 * 1000;
            this.timer.Tick += Timer_Tick;
        }

        private void Timer_Tick(object sender, EventArgs e) {

            // A call held back while locked runs on the first tick after the lock clears, before
            // the schedule is checked again.
            if (IsReserved && !IsLock) {
                IsReserved = false;
                OnCallUp();
                return;
            }

            var n = DateTime.Now;
            var t = new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, 0);
            // Fires when the minutes since midnight, minus WaitTime, are a multiple of Interval;
            // adding 1440 keeps the sum non-negative near midnight. Example: with Interval 60 and
            // WaitTime 5, at 10:05 the sum is 605+1440-5=2040, which divides by 60.
            if ((t.Hour * 60 + t.Minute + 24 * 60 - WaitTime) % Interval == 0 && t > LastTime) {
                LastTime = t;
                if (IsLock) {
                    IsReserved = true;
                    return;
                }
                OnCallUp();
            }
        }

        public event EventHandler CallUp;
        private void OnCallUp() {
            CallUp?.Invoke(this, EventArgs.Empty);
        }
    }
}
