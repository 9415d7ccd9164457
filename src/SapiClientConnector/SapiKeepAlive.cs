/*
 * Keeps a server session alive by calling KeepSapiSessionAlive on a one-shot timer that
 * reschedules itself: three minutes after a reply of exactly "OK", twenty seconds after any other
 * reply or an exception. Each run replaces the timer with a new one under a lock, and Dispose sets
 * a flag under the same lock, so no new timer starts after disposal.
 */
using Norvivia.Logging;
using System;
using System.Threading;

namespace Norvivia.C4.SapiClientConnector
{
    internal class SapiKeepAlive:IDisposable
    {
        private static readonly Logger _log = Log.CreateLogger("SapiKeepAlive");
        private static readonly TimeSpan _keepAliveRepeatPeriod = TimeSpan.FromMinutes(3.0);
        private readonly HttpConnector _httpConnector;

        private Timer _timer;
        private readonly object _timerLock = new object();
        private bool _disposed;


        public SapiKeepAlive(HttpConnector httpConnector)
        {
            _httpConnector = httpConnector;
            ScheduleKeepAliveTimer(null, _keepAliveRepeatPeriod);
        }

        private void ScheduleKeepAliveTimer(object state, TimeSpan repeatPeriod)
        {
            lock (_timerLock)
            {
                if (_disposed)
                    return;
                _timer?.Dispose();
                // A period of TimeSpan.Zero makes the timer fire once; the callback schedules the
                // next run itself.
                _timer = new Timer(OnKeepAliveProcessingTimer, state, repeatPeriod, TimeSpan.Zero);
            }
        }

        private void OnKeepAliveProcessingTimer(object state)
        {
            if (!KeepAliveSession())
            {
                ScheduleKeepAliveTimer(state, TimeSpan.FromSeconds(20.0));
                return;
            }
            ScheduleKeepAliveTimer(state, _keepAliveRepeatPeriod);
        }

        private bool KeepAliveSession()
        {
            string responseMessage;
            try
            {
                responseMessage = _httpConnector.KeepSapiSessionAlive();
            }
            catch (Exception e)
            {
                // Exceptions are only traced and count as a failed keep-alive, so the 20-second
                // retry follows.
                _log.Trace("Keep alive session exited with exception: " + e);
                return false;
            }

            return responseMessage.Equals("OK");
        }

        public void Dispose()
        {
            lock (_timerLock)
            {
                _disposed = true;
                _timer?.Dispose();
                _timer = null;
            }
        }
    }
}
