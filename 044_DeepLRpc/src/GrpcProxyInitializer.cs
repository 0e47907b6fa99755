/*
 * Points gRPC at the user's proxy by setting an environment variable for the lifetime of this
 * object. The proxy scheme picks the variable, http_proxy or https_proxy. The constructor saves
 * that variable's previous value and writes the proxy server string, and Dispose writes the saved
 * value back. Without applicable proxy settings nothing is changed and Dispose does nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Logging;

namespace DeepL.Rpc
{
    internal class GrpcProxyInitializer : IGrpcProxyInitializer
    {
        internal const string grpcHttpProxyEnvironmentVariableName = "http_proxy";
        internal const string grpcHttpsProxyEnvironmentVariableName = "https_proxy";

        /// <summary>
        /// Stays empty when no proxy is used; Dispose checks this to know whether there is anything
        /// to restore.
        /// </summary>
        private readonly string usedEnvironmentVariable = null!;
        /// <summary>
        /// Null when the variable was unset before, and that null is what Dispose writes back.
        /// </summary>
        private readonly string? previousEnvironmentVariableValue;
        private readonly IEnvironmentVariableManager environmentVariableManager = null!;

        public GrpcProxyInitializer(
            IUserProxyHandling userProxyHandling,
            IEnvironmentVariableManager environmentVariableManager,
            ILogger logger)
        {
            this.environmentVariableManager = environmentVariableManager;

            if (userProxyHandling.AreSettingsApplyable())
            {
                // Only the Http and Https schemes are supported; any other scheme throws from the
                // constructor, before any variable is changed.
                this.usedEnvironmentVariable = userProxyHandling.ProtocolScheme switch
                {
                    ProxyProtocolScheme.Http => grpcHttpProxyEnvironmentVariableName,
                    ProxyProtocolScheme.Https => grpcHttpsProxyEnvironmentVariableName,
                    _ => throw new ArgumentException($"Unknown proxy scheme '{userProxyHandling.ProtocolScheme}")
                };

                var proxyServerString = userProxyHandling.BuildProxyServerString(true);

                logger.Info("Using proxyserver for grpc '{ProxyServer}'", proxyServerString);

                // The old value is read before it is overwritten, so that Dispose can restore it.
                this.previousEnvironmentVariableValue = this.environmentVariableManager.GetEnvironmentVariable(this.usedEnvironmentVariable);
                this.environmentVariableManager.SetEnvironmentVariable(this.usedEnvironmentVariable, proxyServerString);
            }
            else
            {
                this.usedEnvironmentVariable = string.Empty;
                logger.Info("Proxyserver for grpc not in use");
            }
        }

        public void Dispose()
        {
            if (!string.IsNullOrEmpty(usedEnvironmentVariable))
            {
                environmentVariableManager.SetEnvironmentVariable(usedEnvironmentVariable, this.previousEnvironmentVariableValue);
            }
        }
    }
}
