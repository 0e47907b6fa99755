/*
 * Builds the server roots from settings and developer options: a required Address, an optional
 * AlternateAddress that falls back to it, the server name and optional Basic browser credentials.
 * The constructor parses both URIs and encodes the credentials, then checks that both addresses
 * are absolute. ToAuthentication turns the stored pair into an Authentication value.
 */
using DeepL.Models.OptionsHandling ;
using DeepL.Models.Routing ;
using System ;
using System.Text ;
using DeepL.Utilities.Url ;
using DeepL.ViewModels.Settings ;


namespace DeepL.ViewModels.Routing
{

    class UrlRootsConfig : IUrlRootsConfig, IServerInformation
    {
        public Uri Address { get; private set ; }

        Uri alternateAddress ;
        public Uri AlternateAddress
        {
            // When no alternate was parsed, callers get Address instead of null.
            get => alternateAddress ?? Address ;
            set => alternateAddress = value ;
        }

        string Authentication { get; }

        string AuthenticationMode { get; }

        public string BrowserAuthentication { get; }

        public string Server { get; }

        public bool IsLive => Server.Equals( "live" ) ;

        /// <summary>
        /// Both "test" and "dev" count as test; the comparison is ordinal and case-sensitive.
        /// </summary>
        public bool IsTest => Server.Equals( "test" ) || Server.Equals( "dev" ) ;


        public UrlRootsConfig(ISettings settings, IReadDeveloperOptions readDeveloperOptions)
        {
            try
            {
                alternateAddress = new Uri( settings.AlternateAddress ) ;
            }
            catch (Exception)
            {
                // A missing or malformed alternate is not an error; the getter then falls back to
                // Address.
                alternateAddress = null ;
            }

            Address = new Uri( settings.Address ) ;

            Server = settings.Server ;

            BrowserAuthentication = readDeveloperOptions.TestBrowserAuthentication ;

            AuthenticationMode = string.IsNullOrWhiteSpace( BrowserAuthentication ) ? "" : "Basic" ;

            // For example, "user:pass" becomes "dXNlcjpwYXNz"; an empty string gives "", which
            // ToAuthentication treats as None.
            Authentication = Convert.ToBase64String( Encoding.UTF8.GetBytes( BrowserAuthentication ) ) ;

            Verify() ;
        }

        public DeepL.Utilities.Url.Authentication ToAuthentication()
            => string.IsNullOrWhiteSpace( AuthenticationMode ) || string.IsNullOrWhiteSpace( Authentication )
                ? DeepL.Utilities.Url.Authentication.None
                : new DeepL.Utilities.Url.Authentication( AuthenticationMode, Authentication ) ;


        static readonly string message = "Invalid Routes Configuration" ;

        static void Verify(Uri value, string name)
        {
            if (!value.IsAbsoluteUri)
                throw new ArgumentException( $"The Value of {name} is no absolute URI: {value}" ) ;
        }

        void Verify()
        {
            try
            {
                Verify( Address, nameof( Address ) ) ;
                // With no alternate set, the getter returns Address, so this checks Address again.
                Verify( AlternateAddress, nameof( AlternateAddress ) ) ;
            }
            catch (Exception ex)
            {
                throw new RoutesConfigurationException( message, ex ) ;
            }
        }
    }

} // namespace DeepL.ViewModels.Routing
