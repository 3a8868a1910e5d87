/*
 * Tracks which SailPlay server requests should use, failing over from the primary (Config.Server)
 * to a secondary and later probing the primary again. Callers take an address from
 * GetActiveServer, send the request, then report the response to ProcessFailoverState, where the
 * classifier decides whether it was a transport failure. Three primary failures within one minute
 * switch to the secondary for a cooldown that starts at 30 minutes. After that, GetActiveServer
 * hands out the primary as a probe, and the next primary result either restores it and resets the
 * cooldown or doubles the cooldown and goes back to the secondary. Failover runs only when both
 * addresses are valid absolute http or https URIs; otherwise the single valid one is returned. One
 * lock guards the state, and Config is re-read from the factory on each access.
 */
using System;
using System.Collections.Generic;

using Clients.SailPlay.Enums;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Helpers;

using RestSharp;

using Serilog;

namespace Clients.SailPlay.Services
{
    public sealed class SailPlayEndpointStateService : ISailPlayEndpointStateService
    {
        /// <summary>
        /// Sliding window in which primary failures are counted toward FailureThreshold.
        /// </summary>
        private static readonly TimeSpan _failureInterval = TimeSpan.FromMinutes(1);
        /// <summary>
        /// First recovery cooldown. It doubles after each failed probe and returns to this value
        /// after a threshold switch or a successful probe.
        /// </summary>
        private static readonly TimeSpan _initialCooldown = TimeSpan.FromMinutes(30);

        private readonly ILogger _logger;
        private readonly Func<SailPlayConfig> _configFactory;

        /// <summary>
        /// Calls the factory on every read, so config changes take effect at once, even within one
        /// method.
        /// </summary>
        private SailPlayConfig Config => _configFactory();

        private string _activeServer;

        private readonly object _sync = new();
        /// <summary>
        /// UTC times of recent primary failures, oldest at the head, trimmed to _failureInterval
        /// before each count.
        /// </summary>
        private readonly Queue<DateTime> _primaryFailureQueue = new();
        /// <summary>
        /// True while the primary is handed out as a probe; the next reported primary result
        /// settles it.
        /// </summary>
        private bool _recoveryTryInProgress;
        private TimeSpan _currentRecoveryCooldown;
        /// <summary>
        /// Set and compared with local DateTime.Now, whereas the failure queue holds UTC times.
        /// </summary>
        private DateTime _nextRecoveryAttempt;
        private const int FailureThreshold = 3;

        public SailPlayEndpointStateService(Func<SailPlayConfig> configFactory, ILogger logger)
        {
            _configFactory = configFactory;
            _logger = logger;
            _currentRecoveryCooldown = _initialCooldown;
            _nextRecoveryAttempt = DateTime.MaxValue; // Устанавливаем максимальное время, чтобы не было попыток восстановления, пока не будет сбоя
            // Starts on the primary even if it is invalid; GetActiveServer checks validity before
            // returning it.
            _activeServer = Config.Server;
        }

        /// <summary>
        /// Valid means non-blank and an absolute http or https URI; a host name with no scheme
        /// fails.
        /// </summary>
        private bool SecondaryServerIsValid =>
            !string.IsNullOrWhiteSpace(Config.SecondaryServer)
            && Uri.TryCreate(Config.SecondaryServer, UriKind.Absolute, out Uri secondaryUri)
            && (secondaryUri.Scheme == Uri.UriSchemeHttp || secondaryUri.Scheme == Uri.UriSchemeHttps);

        private bool PrimaryServerIsValid =>
            !string.IsNullOrWhiteSpace(Config.Server)
            && Uri.TryCreate(Config.Server, UriKind.Absolute, out Uri primaryUri)
            && (primaryUri.Scheme == Uri.UriSchemeHttp || primaryUri.Scheme == Uri.UriSchemeHttps);

        public string GetActiveServer()
        {
            lock (_sync)
            {
                // With neither address valid, callers get null and must handle having no server.
                if (!PrimaryServerIsValid && !SecondaryServerIsValid)
                {
                    return null;
                }

                // With only one valid address, it is returned directly and failover state is
                // ignored, matching the early returns in RegisterSuccess and RegisterFailure.
                if (!SecondaryServerIsValid)
                {
                    return Config.Server;
                }

                if (!PrimaryServerIsValid)
                {
                    return Config.SecondaryServer;
                }

                // May start a recovery probe, which switches _activeServer to the primary before
                // it is returned.
                TryRecoverToPrimary();
                return _activeServer;
            }
        }

        /// <summary>
        /// activeServer must be the address the request was sent to; it is compared with
        /// Config.Server by plain string equality.
        /// </summary>
        public void ProcessFailoverState(string activeServer, RestResponse response)
        {
            if (SailPlayFailoverClassifier.TryClassifyFailure(response, out SailPlayFailureReason reason))
            {
                RegisterFailure(activeServer, reason);
                return;
            }

            RegisterSuccess(activeServer);
        }

        /// <summary>
        /// Same handling as the untyped overload, for typed responses.
        /// </summary>
        public void ProcessFailoverState<TEntity>(string activeServer, RestResponse<TEntity> response) where TEntity : class
        {
            if (SailPlayFailoverClassifier.TryClassifyFailure(response, out SailPlayFailureReason reason))
            {
                RegisterFailure(activeServer, reason);
                return;
            }

            RegisterSuccess(activeServer);
        }

        private void RegisterSuccess(string server)
        {
            // Validity is checked before taking the lock, so success tracking is skipped unless
            // both addresses are valid.
            if (!PrimaryServerIsValid || !SecondaryServerIsValid)
            {
                return;
            }

            lock (_sync)
            {
                // Only a primary success during a probe changes state. Ordinary successes do not
                // clear the failure queue, so three failures within a minute still switch even
                // with successes between them.
                if (_recoveryTryInProgress && server == Config.Server)
                {
                    _recoveryTryInProgress = false;
                    _activeServer = Config.Server;
                    _currentRecoveryCooldown = _initialCooldown;
                    _primaryFailureQueue.Clear();
                    _logger.Information("[SailPlay Failover] Проверка восстановления успешна, переключение обратно на основной сервер {Primary}", Config.Server);
                }
            }
        }

        private void RegisterFailure(string server, SailPlayFailureReason reason)
        {
            if (!PrimaryServerIsValid || !SecondaryServerIsValid)
            {
                return;
            }

            lock (_sync)
            {
                var now = DateTime.UtcNow;

                // A failed probe doubles the cooldown (30, 60, 120 minutes and so on) before
                // SwitchToSecondary schedules the next probe with the new value.
                if (_recoveryTryInProgress && server == Config.Server)
                {
                    _recoveryTryInProgress = false;
                    _currentRecoveryCooldown = TimeSpan.FromTicks(_currentRecoveryCooldown.Ticks * 2);
                    SwitchToSecondary("Ошибка при проверке восстановления");
                    _logger.Warning(
                        "[SailPlay Failover] Проверка восстановления завершилась ошибкой ({Reason}), следующая попытка восстановления в {NextAttempt}, текущий backoff {Backoff}",
                        reason,
                        _nextRecoveryAttempt,
                        _currentRecoveryCooldown);

                    return;
                }

                // Failures on the secondary or any other address are only logged; there is no
                // failover away from the secondary.
                if (server != Config.Server)
                {
                    _logger.Warning("[SailPlay Failover] Ошибка на неосновном endpoint {Server}. Причина: {Reason}", server, reason);
                    return;
                }

                // Example: failures at 0 s, 20 s and 50 s leave three entries and trigger the
                // switch. If the third came at 70 s instead, the 0 s entry would be trimmed and
                // the count would be two.
                _primaryFailureQueue.Enqueue(now);
                TrimFailureWindow(now);

                if (_primaryFailureQueue.Count >= FailureThreshold)
                {
                    SwitchToSecondary("Достигнут порог ошибок основного сервера");
                    // Resets to 30 minutes and recomputes _nextRecoveryAttempt, overriding the
                    // time SwitchToSecondary set from the previous cooldown.
                    _currentRecoveryCooldown = _initialCooldown;
                    _nextRecoveryAttempt = DateTime.Now + _currentRecoveryCooldown;
                    _primaryFailureQueue.Clear();
                    _logger.Warning(
                        "[SailPlay Failover] Переключение на резервный сервер из-за {Count} ошибок за {Window}. Попытка восстановления после {RecoveryAt}",
                        FailureThreshold,
                        _failureInterval,
                        _nextRecoveryAttempt);
                }
            }
        }

        private void TryRecoverToPrimary()
        {
            // Runs under the lock from GetActiveServer and does nothing while on the primary or
            // while a probe is pending.
            if (_activeServer == Config.Server || _recoveryTryInProgress)
            {
                return;
            }

            if (DateTime.Now < _nextRecoveryAttempt)
            {
                return;
            }

            // Every caller now gets the primary until a primary result arrives. Late results from
            // the secondary do not settle the probe because their server differs.
            _recoveryTryInProgress = true;
            _activeServer = Config.Server;
            _logger.Information("[SailPlay Failover] Начата проверка восстановления, временное переключение на основной сервер {Primary}", Config.Server);
        }

        private void SwitchToSecondary(string reason)
        {
            // Must run under _sync. It schedules the next probe from the current cooldown, so
            // callers adjust the cooldown before or after as they need.
            _activeServer = Config.SecondaryServer;
            _nextRecoveryAttempt = DateTime.Now.Add(_currentRecoveryCooldown);
            _logger.Warning("[SailPlay Failover] Переключение на резервный сервер {Secondary}. Причина: {Reason}. Время: {DateTime}", Config.SecondaryServer, reason, DateTime.Now);
        }

        private void TrimFailureWindow(DateTime now)
        {
            // Drops head entries older than the interval, which relies on entries being enqueued
            // in time order. An entry exactly one minute old is kept.
            while (_primaryFailureQueue.Count > 0 && now - _primaryFailureQueue.Peek() > _failureInterval)
            {
                _primaryFailureQueue.Dequeue();
            }
        }
    }
}
