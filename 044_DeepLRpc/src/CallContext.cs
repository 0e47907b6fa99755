using DeepL.Models.Oidc.Api;
using DeepL.Models.RequestHeader;
using DeepL.Utilities.Logging;
using Grpc.Core;

namespace DeepL.Rpc
{
    /// <summary>
    /// What every call of a gRPC client sends along: the common request headers and, while signed
    /// in, the session; and the log the client writes to.
    /// </summary>
    public sealed class CallContext
    {
        public delegate CallContext Factory();

        private readonly ICommonRequestHeaderProvider commonRequestHeaderProvider;
        private readonly ICurrentIdentity currentIdentity;

        public CallContext(ILogger logger, ICommonRequestHeaderProvider commonRequestHeaderProvider, ICurrentIdentity currentIdentity)
        {
            Logger = logger;
            this.commonRequestHeaderProvider = commonRequestHeaderProvider;
            this.currentIdentity = currentIdentity;
        }

        public ILogger Logger { get; }

        /// <summary>
        /// Built at each read, so a call always carries the session of that moment.
        /// </summary>
        public Metadata Metadata
        {
            get
            {
                var metadata = new Metadata();
                foreach (var header in commonRequestHeaderProvider.GetCommonRequestHeaders())
                {
                    metadata.Add(header.Key, header.Value);
                }

                string accessToken = currentIdentity.GetAccessTokenWithoutRefresh().AccessToken;
                if (!string.IsNullOrEmpty(accessToken))
                {
                    metadata.Add("authorization", $"Bearer {accessToken}");
                }

                return metadata;
            }
        }
    }
}
