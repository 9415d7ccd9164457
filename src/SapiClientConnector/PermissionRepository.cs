/*
 * Maps permission reads and writes onto HTTP calls through the injected connector. Each public
 * operation sends one request under /c4/sapi/v1/permissions and returns what the connector
 * deserializes, and logs the call at trace level with the permission id when there is one.
 */
using Norvivia.C4.SimpleInterfaces;
using Norvivia.Logging;
using System;
using System.Collections.Generic;

namespace Norvivia.C4.SapiClientConnector
{
    /// <summary>
    /// Reads and writes permissions through the server's web API.
    /// </summary>
    internal class PermissionRepository : IPermissionRepository
    {
        /// <summary>
        /// The only instance state, so the repository keeps no cache of its own and calls don't
        /// depend on one another.
        /// </summary>
        private readonly IHttpConnector _httpConnector;
        /// <summary>
        /// Static, so all instances write to one logger named after the full type name.
        /// </summary>
        private static readonly Logger _log = Log.CreateLogger(typeof(PermissionRepository).FullName);

        public PermissionRepository(IHttpConnector httpConnector)
        {
            _log.TraceMethod("()");
            _httpConnector = httpConnector;
        }

        public List<Permission> GetAll()
        {
            _log.TraceMethod("()");
            return _httpConnector.Get<List<Permission>>("/c4/sapi/v1/permissions");
        }

        public Permission GetPermission(Guid permissionId)
        {
            _log.TraceMethod($"PermissionId='{permissionId}'");
            // The Guid goes into the path in its default hyphenated text form.
            return _httpConnector.Get<Permission>($"/c4/sapi/v1/permissions/{permissionId}");
        }

        public void Create(Permission permission)
        {
            // Reading permission.Id for the log means a null argument throws here, before any
            // request is sent.
            _log.TraceMethod($"PermissionId='{permission.Id}'");
            _httpConnector.Post("/c4/sapi/v1/permissions", permission);
        }

        public void Update(Permission permission)
        {
            _log.TraceMethod($"PermissionId='{permission.Id}'");
            // The path id and the body come from the same object, so they always agree.
            _httpConnector.Put($"/c4/sapi/v1/permissions/{permission.Id}", permission);
        }

        /// <summary>
        /// Delete uses a query-string endpoint and sends PermissionType along with the id, so the
        /// permission passed in must have both set.
        /// </summary>
        public void Delete(Permission permission)
        {
            _log.TraceMethod($"PermissionId='{permission.Id}'");
            _httpConnector.Delete($"/c4/sapi/v1/permissions/delete?permissionId={permission.Id}&permissionType={permission.PermissionType}");
        }
    }
}
