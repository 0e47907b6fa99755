/*
 * The scheme of the user's proxy, which BuildProxyServerString can put in front.
 */
namespace DeepL.Models.OptionsHandling;

public enum ProxyProtocolScheme
{
    Http,
    Https
}
