/*
 * Talks to a glossary JSON-RPC endpoint over HTTP to list, read, create, rename and delete
 * termbases, read and replace term dictionaries, and fetch termbase access tokens, then maps the
 * wire DTOs to model objects. Every public method goes through one of the two PostRequestAsync
 * overloads, and both of those go through CallPostAsync. CallPostAsync resolves the glossary URL
 * only for users with pro access for the given product, builds the request with the injected
 * factory, and posts it with the HTTP client that the constructor built. The typed overload
 * unwraps the Result of a JsonRpcResponseDto<T>, while the untyped one only checks the status
 * code. A non-success status is logged and thrown as GlossaryRequesterException, and languages
 * cross the wire as "xx>yy" pairs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.Glossary;
using DeepL.Models.Localization;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Routing;
using DeepL.Rpc.Dtos;
using DeepL.Rpc.Glossary.Dto;
using DeepL.Rpc.Glossary.Parameter;
using DeepL.Rpc.Tooling;
using DeepL.Rpc.Tooling.Dto;
using DeepL.Utilities.DI;
using DeepL.Utilities.Json;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.Glossary;

internal sealed class GlossaryRequester : IGlossaryRequester, IContainerInstance
{
    /// <summary>
    /// One converter shared by every instance, used only to deserialize response bodies.
    /// </summary>
    private static readonly JsonConvert jsonConverter = new(true);
    private readonly ICultures cultures;

    /// <summary>
    /// Turns the endpoint URL and the RPC envelope into a request whose JsonContent and Url are
    /// what CallPostAsync posts.
    /// </summary>
    private readonly Func<IUrl, JsonRpcRequestDto, IToolingJsonRpcRequest> requestFactory;
    private readonly IToolingApiClientRules toolingApiClientRules;
    private readonly ICurrentUserFeatures currentUserFeatures;
    private readonly IRouteConfiguration routeConfiguration;
    private readonly ILogger logger;
    private readonly IHttpClientBuild httpClientBuild;

    public GlossaryRequester(Func<IHttpClientBuilder> httpClientBuilderFactory, IToolingApiClientRules toolingApiClientRules,
        ICurrentUserFeatures currentUserFeatures, IRouteConfiguration routeConfiguration,
        Func<IUrl, JsonRpcRequestDto, IToolingJsonRpcRequest> requestFactory, ICultures cultures, ILogger logger )
    {
        this.toolingApiClientRules = toolingApiClientRules;
        this.currentUserFeatures = currentUserFeatures;
        this.routeConfiguration = routeConfiguration;
        this.logger = logger;
        this.requestFactory = requestFactory;
        this.cultures = cultures;
        // The client build is created once here with the tooling rules' setup, and every call then
        // posts through its CurrentHttpClient.
        httpClientBuild = httpClientBuilderFactory()
                          .WithoutCommonRequestHeader()
                          .WithHttpClient( toolingApiClientRules.SetupHttpClient )
                          .Create();
    }

    /// <summary>
    /// getTermbases takes no parameters, so CallPostAsync substitutes an empty object. ToList makes
    /// the mapping run immediately, so a Guid or language-pair failure in CreateTermbase surfaces
    /// from this await.
    /// </summary>
    public async Task<IEnumerable<Termbase>> GetTermbasesAsync( UserProduct userProduct,
        CancellationToken cancellationToken = default )
        => (await PostRequestAsync<TermbaseDto[]>( userProduct, "getTermbases", cancellationToken: cancellationToken ) )
           .Select( CreateTermbase )
           .ToList();

    /// <summary>
    /// The Guid goes out as its default string form under the key "id".
    /// </summary>
    public async Task<Termbase> GetTermbaseAsync( UserProduct userProduct, Guid id,
        CancellationToken cancellationToken = default )
    {
        TermbaseDto termbaseDto = await PostRequestAsync<TermbaseDto>( userProduct, "getTermbaseInfo",
                                                                       new GetTermbaseParameter( id.ToString() ),
                                                                       cancellationToken );

        return CreateTermbase( termbaseDto );
    }

    /// <summary>
    /// Each dictionary gets its cultures from its own returned language pair, unlike
    /// GetTermDictionaryAsync, which reuses the caller's cultures.
    /// </summary>
    public async Task<IEnumerable<TermDictionary>> GetTermDictionariesAsync( UserProduct userProduct, Termbase termbase,
        CancellationToken cancellationToken = default ) =>
        (await PostRequestAsync<TermDictionaryDto[]>(
             userProduct, "getTermDictionaries",
             new GetTermDictionariesParameters( termbase.Id ),
             cancellationToken ) )
        .Select( termDictionaryDto =>
        {
            (CultureInfo sourceLanguage, CultureInfo targetLanguage) = FromLanguagePair(termDictionaryDto.LanguagePair);
            return new TermDictionary( termbase, termDictionaryDto.Id,
                                       sourceLanguage, targetLanguage,
                                       ParseTermDictionaryEntries( termDictionaryDto.Entries ) );
        } ).ToList();

    public async Task<TermDictionary> GetTermDictionaryAsync( UserProduct userProduct, Termbase termbase,
        CultureInfo sourceLanguage, CultureInfo targetLanguage, CancellationToken cancellationToken = default )
    {
        // The request pair comes from the caller's cultures, and the returned LanguagePair is not
        // read back.
        TermDictionaryDto termDictionaryDto = await PostRequestAsync<TermDictionaryDto>(userProduct, "getTermDictionary",
            new GetTermDictionaryParameter( termbase.Id.ToString(),
                ToLanguagePair( sourceLanguage, targetLanguage ) ),
            cancellationToken );

        return new TermDictionary( termbase, termDictionaryDto.Id,
                                   sourceLanguage, targetLanguage,
                                   ParseTermDictionaryEntries( termDictionaryDto.Entries ) );
    }

    /// <summary>
    /// Each line holds one "term&lt;TAB&gt;translation" pair. Empty lines are skipped. A non-empty
    /// line without a tab throws when index 1 is read, and a repeated term throws in ToDictionary. For example
    /// "Haus\thouse\nAuto\tcar" gives two entries.
    /// </summary>
    private static IDictionary<string, string> ParseTermDictionaryEntries( string entries ) =>
        entries.Split( '\n', StringSplitOptions.RemoveEmptyEntries )
               .Select( entryLine => entryLine.Split( '\t' ) )
               .ToDictionary( splittedLine => splittedLine[0], splittedLine => splittedLine[1] );

    /// <summary>
    /// Replaces the dictionary identified by previousId with the full entry set, and the service
    /// answers with the new id. Entries are sorted ordinally by their untrimmed key, any entry with
    /// a blank key or value is dropped, and the rest are trimmed. For example, {" Auto ":"car",
    /// "Haus":"house", "":"x"} sorts as "", " Auto ", "Haus", drops "", and sends
    /// "Auto\tcar\nHaus\thouse".
    /// </summary>
    public async Task<TermDictionary> UpdateTermDictionaryAsync( UserProduct userProduct, TermDictionary termDictionary,
        CancellationToken cancellationToken = default )
    {
        int id = await PostRequestAsync<int>(
            userProduct, "changeTermDictionary",
            new ChangeTermDictionaryParameters(
                termDictionary.Termbase.Id.ToString(),
                languagePair: ToLanguagePair( termDictionary.SourceLanguage, termDictionary.TargetLanguage ),
                previousId: termDictionary.Id,
                entries: string.Join( "\n", termDictionary.Entries
                                                          .OrderBy( entry => entry.Key, StringComparer.Ordinal )
                                                          .Where( entry => !string.IsNullOrWhiteSpace( entry.Key ) &&
                                                                           !string.IsNullOrWhiteSpace( entry.Value ) )
                                                          .Select( entry => entry.Key.Trim() + '\t' +
                                                                            entry.Value.Trim() ) ) ),
            cancellationToken );
        // The result carries the new id but keeps the caller's Entries object as passed, not the
        // trimmed and filtered text that was sent.
        return new TermDictionary(
            termDictionary.Termbase,
            id: id,
            termDictionary.SourceLanguage,
            termDictionary.TargetLanguage,
            termDictionary.Entries );
    }

    public async Task<Termbase> CreateTermbaseAsync( UserProduct userProduct, string name,
        CancellationToken cancellationToken = default )
    {
        // The trimmed name is both what is sent and what the returned Termbase holds.
        var termbaseName = name.Trim();
        string id = await PostRequestAsync<string>( userProduct, "createTermbase",
            new CreateTermbaseParameter( termbaseName ),
            cancellationToken );
        // The result is parsed as a Guid, so a non-GUID string throws FormatException. The creator
        // is given Admin rights without asking the service.
        return new Termbase( Guid.Parse( id ), termbaseName, TermbaseRight.Admin );
    }

    /// <summary>
    /// The untyped post ignores the response body, so the result is rebuilt locally from the old
    /// termbase with the trimmed new name.
    /// </summary>
    public async Task<Termbase> ChangeTermbaseNameAsync( UserProduct userProduct, Termbase termbase, string newName,
        CancellationToken cancellationToken = default )
    {
        var termbaseName = newName.Trim();
        await PostRequestAsync( userProduct, "changeTermbaseName", new ChangeTermbaseNameParameter(
                                    name: termbaseName, termbaseId: termbase.Id.ToString() ),
                                cancellationToken );
        var result = new Termbase( termbase.Id, termbaseName, termbase.Right );
        // The dictionary infos are copied over because renaming does not change them and nothing
        // is fetched again.
        result.TermDictionaryInfos.AddRange( termbase.TermDictionaryInfos );
        return result;
    }

    public async Task DeleteTermbaseAsync( UserProduct userProduct, Termbase termbase,
        CancellationToken cancellationToken = default )
    {
        // Completes without error only on a success status; the body is never read.
        await PostRequestAsync( userProduct, "deleteTermbase",
                                new DeleteTermbaseParameter( termbase.Id.ToString() ),
                                cancellationToken );
    }

    public async Task<TermbaseAccessToken> GetTermbaseAccessTokenAsync( UserProduct userProduct, Termbase termbase,
        CancellationToken cancellationToken = default )
    {
        TermbaseAccessTokenDto termbaseAccessTokenDto = await PostRequestAsync<TermbaseAccessTokenDto>(
            userProduct, "getTermbaseAccessToken",
            new GetTermbaseAccessTokenParameter( termbase.Id.ToString() ),
            cancellationToken );

        // DateTimeOffset.Parse without a format provider uses the current culture and throws on
        // text it cannot read.
        return new TermbaseAccessToken(
            termbaseAccessTokenDto.Token, termbaseAccessTokenDto.LifetimeSeconds,
            DateTimeOffset.Parse( termbaseAccessTokenDto.ExpirationTime ) );
    }

    /// <summary>
    /// Lowercases both two-letter ISO codes and joins them with '&gt;', so German and English give
    /// "de&gt;en". FromLanguagePair and CreateTermbase read fixed positions 0–1 and 3–4, which
    /// relies on this layout.
    /// </summary>
    private static string ToLanguagePair( CultureInfo sourceLanguage, CultureInfo targetLanguage ) =>
        $"{sourceLanguage.TwoLetterISOLanguageName.ToLower( CultureInfo.InvariantCulture )}>{targetLanguage.TwoLetterISOLanguageName.ToLower( CultureInfo.InvariantCulture )}";

    /// <summary>
    /// For "de&gt;en", [..2] gives "de" and Substring(3, 2) gives "en". A pair shorter than five
    /// characters throws ArgumentOutOfRangeException.
    /// </summary>
    private ( CultureInfo, CultureInfo ) FromLanguagePair( string languagePair ) =>
        (
            cultures.ResolveLanguageCode( languagePair[..2] ),
            cultures.ResolveLanguageCode( languagePair.Substring( 3, 2 ) )
        );

    /// <summary>
    /// Reads the body only on a success status and deserializes it as a JSON-RPC envelope. Only a
    /// null envelope is rejected, and otherwise Result is returned as deserialized.
    /// </summary>
    private async Task<T> PostRequestAsync<T>( UserProduct userProduct, string functionName, object? param = null,
        CancellationToken cancellationToken = default )
    {
        HttpResponseMessage response = await CallPostAsync(userProduct, functionName, param, cancellationToken);
        if ( response.IsSuccessStatusCode )
        {
            string stringResult = await response.Content.ReadAsStringAsync( cancellationToken )
                                                .ConfigureAwait( false );
            var jsonResponseDto = jsonConverter.Deserialize<JsonRpcResponseDto<T>>( stringResult );
            if ( jsonResponseDto is null )
            {
                throw new GlossaryRequesterException( "Unexpected response for " + functionName );
            }

            return jsonResponseDto.Result;
        }

        logger.Warning( "Unexpected response for {FunctionName}: {StatusCode}", functionName,
                        response.StatusCode );
        throw new GlossaryRequesterException( $"Unexpected response for {functionName}: {response.StatusCode}" );
    }

    /// <summary>
    /// Used for calls whose result is not needed. Only the status code is checked.
    /// </summary>
    private async Task PostRequestAsync( UserProduct userProduct, string functionName, object? param = null,
        CancellationToken cancellationToken = default )
    {
        HttpResponseMessage response = await CallPostAsync(userProduct, functionName, param, cancellationToken);
        if ( !response.IsSuccessStatusCode )
        {
            logger.Warning( "Unexpected response for {FunctionName}: {StatusCode}", functionName,
                            response.StatusCode );
            throw new GlossaryRequesterException( $"Unexpected response for {functionName}: {response.StatusCode}" );
        }
    }

    private async Task<HttpResponseMessage> CallPostAsync( UserProduct userProduct, string functionName,
        object? param = null, CancellationToken cancellationToken = default )
    {
        // With no URL, this throws before any request is built or sent.
        IUrl url = DetermineUrl( userProduct ) ??
                   throw new InvalidOperationException( "Glossray Api is only usable for logged in users" );

        // A null param becomes an empty object so Params is never null, and each call gets a fresh
        // id from the tooling rules.
        IToolingJsonRpcRequest request = requestFactory( url, new JsonRpcRequestDto
        {
            Method = functionName,
            Params = param ?? new object(),
            Id = toolingApiClientRules.CreateId()
        } );
        var contentString = new StringContent( request.JsonContent, Encoding.UTF8, "application/json" );
        // The URL passes through CheckUrl before posting, and the response is handed to the caller
        // without reading the content.
        return await httpClientBuild.CurrentHttpClient
                                    .PostAsync( toolingApiClientRules.CheckUrl( request.Url.FullPathWithQuery ), contentString,
                                                cancellationToken )
                                    .ConfigureAwait( false );
    }

    /// <summary>
    /// Returns null when the current user lacks pro access for the product, which CallPostAsync
    /// turns into an exception; otherwise it returns the configured glossary URL.
    /// </summary>
    private IUrl DetermineUrl( UserProduct userProduct )
    {
        if ( !currentUserFeatures.UserFeatures.IsUsingProAccessForProduct( userProduct ) )
        {
            return null;
        }

        return routeConfiguration.GlossaryUrl;
    }

    private Termbase CreateTermbase( TermbaseDto termbaseDto )
    {
        // Guid.Parse throws FormatException on a malformed id, and it aborts the whole list in
        // GetTermbasesAsync.
        var result = new Termbase(
            id: Guid.Parse( termbaseDto.Id ),
            name: termbaseDto.Name,
            right: termbaseDto.Rights switch
            {
                "a" => TermbaseRight.Admin,
                "e" => TermbaseRight.Edit,
                "u" => TermbaseRight.Use,
                _ => TermbaseRight.None
            } );

        foreach ( TermDictionaryInfoDto termDictionaryDto in termbaseDto.TermDictionaryInfos )
        {
            // Same fixed-position split as FromLanguagePair, so "fr>de" gives "fr" and "de".
            string sourceLanguage = termDictionaryDto.LanguagePair.Substring( 0, 2 );
            string targetLanguage = termDictionaryDto.LanguagePair.Substring( 3, 2 );

            CultureInfo sourceCulture = cultures.ResolveLanguageCode( sourceLanguage );
            CultureInfo targetCulture = cultures.ResolveLanguageCode( targetLanguage );

            result.TermDictionaryInfos.Add(
                new TermDictionaryInfo(
                    id: termDictionaryDto.Id,
                    sourceCulture,
                    targetCulture ) );
        }

        return result;
    }
}
