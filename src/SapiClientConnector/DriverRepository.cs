/*
 * Fetches the drivers of one driver manager with a single GET through the injected IHttpConnector,
 * logging the manager id first.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.Logging;

namespace Norvivia.C4.SapiClientConnector
{
    /// <summary>
    /// Surrepository class
    /// </summary>
    internal class DriverRepository : IDriverRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(DriverRepository).FullName);
        private readonly IHttpConnector _httpConnector;

        public DriverRepository(IHttpConnector httpConnector)
        {
            _log.TraceMethod("()");
            _httpConnector = httpConnector;
        }

        public List<SimpleDriver> LoadDrivers(Guid driverManagerId)
        {
            _log.TraceMethod($"DriverManagerId='{driverManagerId}'");
            // The driver manager id is the final path segment; results deserialize directly to
            // SimpleDriver.
            return _httpConnector.Get<List<SimpleDriver>>($"/c4/sapi/v1/drivers/{driverManagerId}");
        }
    }
}
