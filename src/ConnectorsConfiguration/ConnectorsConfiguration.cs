/*
 * Creates connector instances by looking up a configuration name and a caller's assembly name in a
 * fixed table of assembly-qualified type names, so each connector can ask for the one that follows
 * it in a chain. While GetConnectorFor runs, it temporarily hooks assembly resolution so that
 * connector assemblies can be loaded from a directory. That directory comes from
 * ConnectorDirectory, which prefers a set value and otherwise reads the app setting. Lookup
 * failures, missing types and load errors surface as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Norvivia.Configuration;
using Norvivia.Logging;

namespace Norvivia.C4.ConnectorsConfiguration
{
	public static class ConnectorsConfiguration
	{
		private static readonly Logger _log = Log.CreateLogger("ConnectorsConfiguration");

		/// <summary>
		/// Maps a configuration name to a lookup from the calling assembly's name to the type of
		/// the next connector; the empty key is the entry point when no caller is given. For
		/// example, "StandardServer" with caller "Norvivia.C4.TriggerConnector" yields a
		/// SqlConnector. "StandardServer" has no empty key, so it must be asked with a caller name.
		/// </summary>
		private static readonly Dictionary<string, Dictionary<string, string>> _definition = new Dictionary<string, Dictionary<string, string>>
		{
			{
				"IsConnectorLocal", new Dictionary<string, string>
				{
					{ "", "Norvivia.C4.SapiClientConnector.SapiConnector, Norvivia.C4.SapiClientConnector" }
				}
			},
			{
				"IsConnectorRemote", new Dictionary<string, string>
				{
					{ "", "Norvivia.C4.SapiClientConnector.SapiConnector, Norvivia.C4.SapiClientConnector" }
				}
			},
			{
				"RestClient", new Dictionary<string, string>
				{
					{ "", "Norvivia.C4.SapiClientConnector.SapiConnector, Norvivia.C4.SapiClientConnector" }
				}
			},
			{
				"TcpClient", new Dictionary<string, string>
				{
					{ "", "Norvivia.C4.TcpClientConnector.TcpClientConnector, Norvivia.C4.TcpClientConnector" }
				}
			},
			{
				"StandardServer", new Dictionary<string, string>
				{
					{
						"Norvivia.C4.SapiServerConnector", "Norvivia.C4.PermissionEvaluatorConnector.PermissionEvaluatorConnector, Norvivia.C4.PermissionEvaluatorConnector"
					},
					{
						"Norvivia.C4.TcpServerConnector", "Norvivia.C4.PermissionEvaluatorConnector.PermissionEvaluatorConnector, Norvivia.C4.PermissionEvaluatorConnector"
					},
					{
						"Norvivia.C4.PermissionEvaluatorConnector", "Norvivia.C4.ValidationConnector.ValidationConnector, Norvivia.C4.ValidationConnector"
					},
					{
						"Norvivia.C4.ValidationConnector", "Norvivia.C4.ConnectionBusinessLogicConnector.ConnectionBusinessLogicConnector, Norvivia.C4.ConnectionBusinessLogicConnector"
					},
					{
						"Norvivia.C4.ConnectionBusinessLogicConnector", "Norvivia.C4.TriggerConnector.TriggerConnector, Norvivia.C4.TriggerConnector"
					},
					{
						"Norvivia.C4.TriggerConnector", "Norvivia.C4.SqlConnector.SqlConnector, Norvivia.C4.SqlConnector"
					}
				}
			},
			{
				"EnterpriseLocal", new Dictionary<string, string>
				{
					{ "", "Norvivia.C4.ConnectionBusinessLogicConnector.ConnectionBusinessLogicConnector, Norvivia.C4.ConnectionBusinessLogicConnector" },
					{
						"Norvivia.C4.ConnectionBusinessLogicConnector", "Norvivia.C4.SqlConnector.SqlConnector, Norvivia.C4.SqlConnector"
					}
				}
			},
			{
				"FileConnector", new Dictionary<string, string>
				{
					{ "", "Norvivia.C4.ValidationConnector.ValidationConnector, Norvivia.C4.ValidationConnector" },
					{
						"Norvivia.C4.ValidationConnector", "Norvivia.C4.FileConnector.FileConnector, Norvivia.C4.FileConnector"
					}
				}
			}
		};

		private static string _connectorDirectory;

		/// <summary>
		/// A set non-empty value wins; null or empty falls back to the "ConnectorDirectory" app
		/// setting on every read, so assigning "" restores the configured value.
		/// </summary>
		public static string ConnectorDirectory
		{
			get
			{
				if (string.IsNullOrEmpty(_connectorDirectory))
				{
					return Config.AppSettings.Get("ConnectorDirectory");
				}
				return _connectorDirectory;
			}
			set
			{
				_connectorDirectory = value;
			}
		}

		public static object GetConnectorFor(string assemblyName, string configName)
		{
			// The handler is attached only for this call so Type.GetType below can load connector
			// assemblies from the connector directory; the finally block detaches it so repeated
			// calls don't stack handlers.
			AppDomain.CurrentDomain.AssemblyResolve += AppDomainOnAssemblyResolve;
			try
			{
				if (_definition.TryGetValue(configName, out var connectorTypes))
				{
					// Null and empty caller names both select the "" entry.
					if (connectorTypes.TryGetValue(string.IsNullOrEmpty(assemblyName) ? "" : assemblyName, out var typeName))
					{
						// If the named assembly or type still can't be found, this yields null and
						// the check below reports it.
						Type type = Type.GetType(typeName);
						if (type == null)
						{
							throw new InvalidOperationException("unable to create type from '" + typeName + "'");
						}
						// The type needs a public parameterless constructor; callers receive an
						// untyped object to cast.
						return Activator.CreateInstance(type);
					}
					throw new InvalidOperationException("definition for '" + assemblyName + "' not found");
				}
				throw new InvalidOperationException("definition for '" + configName + "' not found");
			}
			finally
			{
				AppDomain.CurrentDomain.AssemblyResolve -= AppDomainOnAssemblyResolve;
			}
		}

		private static Assembly AppDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			string connectorDirectory = ConnectorDirectory;

			if (connectorDirectory == null)
			{
				InvalidOperationException ex = new InvalidOperationException("'ConnectorDirectory' value is missing in app.config");
				_log.Error("'ConnectorDirectory' value is missing in app.config", ex);
				throw ex;
			}

			DirectoryInfo directoryInfo = new DirectoryInfo(connectorDirectory);
			// Keeps only the simple name, so "Norvivia.C4.SqlConnector, Version=..., Culture=..."
			// becomes "Norvivia.C4.SqlConnector" and the file sought is
			// "Norvivia.C4.SqlConnector.dll".
			string assemblyName = args.Name.Split(',')[0].Trim();
			FileInfo[] files = directoryInfo.GetFiles(assemblyName + ".dll");

			// Returning null leaves the assembly unresolved, so names not found in the directory
			// fall through to any other resolvers or fail.
			if (files.Length != 0)
			{
				FileInfo fileInfo = files[0];

				try
				{
					// Load errors are logged and rethrown to whatever triggered the resolution.
					return Assembly.LoadFile(fileInfo.FullName);
				}
				catch (Exception ex)
				{
					_log.Error(ex.Message, ex);
					throw;
				}
			}

			return null;
		}
	}
}
