namespace DeepL.Rpc
{
    /// <summary>
    /// What a gRPC client needs from the app, in one argument.
    /// </summary>
    public interface IGrpcClientBaseContext
    {
        CallContext.Factory CallContextFactory { get; }

        IGrpcChannelProvider GrpcChannelProvider { get; }
    }
}
