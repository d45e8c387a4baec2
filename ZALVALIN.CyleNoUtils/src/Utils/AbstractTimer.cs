using System.Timers;

namespace ZALVALIN.CyleNoUtils.Utils
{
    /// <summary>
    /// A repeating timer: once started, TimerElapsed runs every interval until Stop.
    /// </summary>
    public abstract class AbstractTimer
    {
        private readonly Timer timer;

        public AbstractTimer()
        {
            timer = new Timer();
            // Elapsed is raised on a thread-pool thread, so TimerElapsed runs apart from the
            // thread that called Start.
            timer.Elapsed += TimerElapsed;
        }

        public bool IsRunning
        {
            get { return timer.Enabled; }
        }

        public abstract void TimerElapsed(object sender, ElapsedEventArgs e);

        public bool Start(double interval)
        {
            // Interval must be greater than zero; zero or negative throws before the timer starts.
            timer.Interval = interval;
            timer.Start();
            return timer.Enabled;
        }

        public bool Stop()
        {
            timer.Stop();
            return !timer.Enabled;
        }
    }
}
