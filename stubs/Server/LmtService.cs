// Stand-in for the program's servers: the tooling JSON-RPC methods LMT_split_text and LMT_handle_jobs.
// No engine: sentences are really split, the language is guessed from common words, and a
// "translation" is the sentence marked with the target language (a rewrite: marked as written).
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandIn;

public sealed class LmtService : IStandInService
{
    /// <summary>JSON-RPC error codes the client maps to its exceptions.</summary>
    public const int TextTooLongCode = 2001;
    public const int UsageLimitReachedCode = 2002;

    /// <summary>At most this many characters a request.</summary>
    public int MaxCharactersPerRequest { get; set; } = 100_000;

    /// <summary>When set, requests past this many characters in total fail with the usage limit.</summary>
    public long? UsageLimit { get; set; }

    public long HandledCharacters { get; private set; }

    /// <summary>The jobs of the last LMT_handle_jobs request, as sent.</summary>
    public JArray? LastJobs { get; private set; }

    private static readonly Dictionary<string, string[]> CommonWords = new()
    {
        ["EN"] = ["the", "and", "is", "are", "you", "this", "of", "to", "it", "with"],
        ["DE"] = ["der", "die", "das", "und", "ist", "nicht", "ich", "sie", "mit", "ein"],
        ["FR"] = ["le", "la", "les", "et", "est", "vous", "je", "pas", "une", "des"],
        ["ES"] = ["el", "los", "las", "y", "es", "que", "usted", "una", "por", "con"],
    };

    public void Register(StandInServer server)
    {
        server.JsonRpcMethods["LMT_split_text"] = SplitText;
        server.JsonRpcMethods["LMT_handle_jobs"] = HandleJobs;
    }

    private object SplitText(JToken? parameters)
    {
        string[] texts = parameters?["texts"]?.ToObject<string[]>() ?? throw new JsonRpcException(-32602, "Invalid params: texts");
        CheckLength(texts.Sum(t => t.Length));
        string selected = (string?) parameters["lang"]?["lang_user_selected"] ?? "auto";
        return new
        {
            lang = new { detected = selected == "auto" ? Detect(texts) : selected.ToUpperInvariant() },
            texts = texts.Select(text => new { chunks = new[] { new { sentences = Split(text) } } }),
        };
    }

    private object HandleJobs(JToken? parameters)
    {
        var jobs = parameters?["jobs"] as JArray ?? throw new JsonRpcException(-32602, "Invalid params: jobs");
        string target = (string?) parameters["lang"]?["target_lang"] ?? throw new JsonRpcException(-32602, "Invalid params: target_lang");
        string source = (string?) parameters["lang"]?["source_lang_computed"] ?? "auto";
        string mode = (string?) parameters["commonJobParams"]?["mode"] ?? "translate";
        string? style = (string?) parameters["commonJobParams"]?["style_variant"];
        string mark = mode == "write" ? $"[{target} write{(style is null ? "" : " " + style)}]" : $"[{(string?) parameters["commonJobParams"]?["regionalVariant"] ?? target}]";

        var sentences = jobs.SelectMany(job => job["sentences"]!).ToList();
        int length = sentences.Sum(s => ((string?) s["text"] ?? "").Length);
        CheckLength(length);
        if (HandledCharacters + length > UsageLimit)
        {
            throw new JsonRpcException(UsageLimitReachedCode, "Usage limit reached");
        }
        HandledCharacters += length;
        LastJobs = jobs;

        return new
        {
            // One translation a job, in order, each with one beam.
            translations = jobs.Select(job => new
            {
                beams = new[]
                {
                    new
                    {
                        sentences = job["sentences"]!.Select(s => new { text = $"{mark} {(string?) s["text"]}", ids = new[] { (int) s["id"]! } }),
                        num_symbols = job["sentences"]!.Sum(s => ((string?) s["text"] ?? "").Length),
                    },
                },
                quality = "normal",
            }),
            target_lang = target,
            source_lang = source == "auto" ? Detect(sentences.Select(s => (string?) s["text"] ?? "")) : source,
            source_lang_is_confident = source != "auto",
        };
    }

    private void CheckLength(int length)
    {
        if (length > MaxCharactersPerRequest)
        {
            throw new JsonRpcException(TextTooLongCode, $"Text too long: {length} > {MaxCharactersPerRequest}");
        }
    }

    /// <summary>Sentences of one line; the whitespace before a sentence is its prefix.</summary>
    private static IEnumerable<object> Split(string text)
    {
        string prefix = text[..(text.Length - text.TrimStart().Length)];
        foreach (Match part in Regex.Matches(text.Trim(), @"\S.*?(?:[.!?…。](?=\s|$)|$)(\s*)"))
        {
            if (part.Length == 0)
            {
                continue;
            }
            string whitespace = part.Groups[1].Value;
            yield return new { prefix, text = part.Value[..(part.Length - whitespace.Length)] };
            prefix = whitespace;
        }
    }

    /// <summary>The language whose common words occur most often; English when none do.</summary>
    private static string Detect(IEnumerable<string> texts)
    {
        var words = texts.SelectMany(t => Regex.Split(t.ToLowerInvariant(), @"\W+")).ToList();
        return CommonWords.OrderByDescending(language => words.Count(language.Value.Contains))
                          .ThenBy(language => language.Key == "EN" ? 0 : 1)
                          .First().Key;
    }
}
