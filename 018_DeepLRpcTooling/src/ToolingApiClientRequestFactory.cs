/*
 * Builds the JSON-RPC requests the tooling client sends: a sentence-split call and the
 * job-handling calls for translation and rewriting. Each request gets an id from the rules object,
 * and the job-handling calls also get a timestamp computed from the whole source text. Translation
 * and rewrite share BuildJobDtos, which turns a split response into one job per sentence with
 * neighbouring sentences as context, or into one whole-text job when no split is available. The
 * injected delegate wraps the finished DTO together with its URL.
 */
using System;
using System.Globalization;
using System.Linq;
using DeepL.Models.Localization;
using DeepL.Models.Tooling.Features;
using DeepL.Models.Write;
using DeepL.Rpc.Dtos;
using DeepL.Rpc.Tooling.Dto;
using DeepL.Rpc.Tooling.Dto.HandleJobs;
using DeepL.Rpc.Tooling.Dto.SplitIntoSentences;
using DeepL.Utilities.DI;
using DeepL.Utilities.Url;

namespace DeepL.Rpc.Tooling;

internal class ToolingApiClientRequestFactory : IToolingApiClientRequestFactory, IContainerInstance
{
    /// <summary>
    /// Pairs a URL with a request DTO to form a sendable request; every public method ends by
    /// calling it.
    /// </summary>
    private readonly Func<IUrl, JsonRpcRequestDto, IToolingJsonRpcRequest> jsonRpcRequestFactory;
    private readonly IToolingApiClientRules toolingApiClientRules;
    private readonly ITextTranslationLanguageMapper languageMapper;

    public ToolingApiClientRequestFactory(
        Func<IUrl, JsonRpcRequestDto, IToolingJsonRpcRequest> jsonRpcRequestFactory,
        IToolingApiClientRules toolingApiClientRules,
        ITextTranslationLanguageMapper languageMapper)
    {
        this.jsonRpcRequestFactory = jsonRpcRequestFactory;
        this.toolingApiClientRules = toolingApiClientRules;
        this.languageMapper = languageMapper;
    }

    /// <summary>
    /// Creates a request that tells the backend how to partition and format the given source text into translatable sentences.
    /// </summary>
    /// <param name="url">Url which will be called later</param>
    /// <param name="sourceText">Text which the source languages should be extracted from</param>
    /// <returns>Request for calling the backend's sentence splitting method</returns>
    public IToolingJsonRpcRequest CreateRequestForSplitTexts(IUrl url, string sourceText)
    {
        // "\r\n" is listed first so a Windows line break counts as one separator, not as a CR plus
        // an LF; StringSplitOptions.None keeps empty lines, so "a\r\nb\n\nc" gives "a", "b", ""
        // and "c", each sent as its own text.
        var parts = sourceText
            .Split(["\r\n", "\r", "\n"], StringSplitOptions.None)
            .Select(part => part)
            .ToArray();

        // "auto" lets the backend detect the language, which CreateRequestForTranslation later
        // reads from the split response.
        return jsonRpcRequestFactory(
            url,
            new JsonRpcRequestDto
            {
                Method = "LMT_split_text",
                Params = new SplitIntoSentencesRequestDto
                {
                    Lang = new SplitIntoSentenceLangDto { SelectedSourceLanguage = "auto" },
                    Texts = parts,
                },
                Id = toolingApiClientRules.CreateId(),
            });
    }

    public IToolingJsonRpcRequest CreateRequestForTranslation(IUrl url, TextTranslationRequest translationRequest, SplitIntoSentencesResponseDto splitIntoSentencesResponseDto = null)
    {
        // The timestamp is computed from the full source text, not from the individual sentences.
        var timestamp = toolingApiClientRules.GenerateTimestamp([translationRequest.SourceText]);
        var id = toolingApiClientRules.CreateId();

        // The mapper splits the target culture into a language code and a regional variant, both
        // sent in the request.
        var (targetLangCode, regionalVariant) = languageMapper.GetMapping(translationRequest.TargetLanguage);
        // Falls back to "auto" when the split failed or reported no detected language.
        var sourceLanguageCode = splitIntoSentencesResponseDto?.Lang.DetectedLanguage ?? "auto";

        var jobDtos = BuildJobDtos(translationRequest.SourceText, splitIntoSentencesResponseDto);

        // A glossary is attached only when GlossaryId is not Guid.Empty; otherwise Termbase stays
        // null.
        return jsonRpcRequestFactory(
            url,
            new JsonRpcRequestDto
            {
                Method = "LMT_handle_jobs",
                Params = new JsonHandleJobsRequestDto
                {
                    CommonJobParams = new CommonJobParamsDto
                    {
                        Mode = "translate",
                        RegionalVariant = regionalVariant,
                        Termbase = translationRequest.GlossaryId != Guid.Empty
                            ? new TermbaseDto
                            {
                                Id = translationRequest.GlossaryId.ToString(),
                                DictionaryId = translationRequest.GlossaryDictionaryId,
                            }
                            : null,
                    },
                    Jobs = jobDtos,
                    Timestamp = timestamp,
                    Lang = new LangDto
                    {
                        SourceLanguage = sourceLanguageCode,
                        TargetLanguage = targetLangCode,
                    },
                },
                Id = id,
            });
    }

    public IToolingJsonRpcRequest CreateRequestForRewrite(IUrl url, string text, WriteStyle writeStyle, CultureInfo language, SplitIntoSentencesResponseDto splitIntoSentencesResponseDto = null)
    {
        var timestamp = toolingApiClientRules.GenerateTimestamp([text]);
        var id = toolingApiClientRules.CreateId();

        // Rewriting stays in one language, so the mapped code is used below as both source and
        // target.
        var (targetLangCode, regionalVariant) = languageMapper.GetMapping(language);

        // A style sets both the style variant and the request for "main" and "variants" outputs;
        // with WriteStyle.None both stay null.
        string styleVariant = writeStyle != WriteStyle.None
            ? writeStyle.ToValue()
            : null;

        string[] writeVariantRequests = writeStyle != WriteStyle.None
            ? ["main", "variants"]
            : null;

        var jobDtos = BuildJobDtos(text, splitIntoSentencesResponseDto, styleVariant, writeVariantRequests);

        return jsonRpcRequestFactory(
            url,
            new JsonRpcRequestDto
            {
                Method = "LMT_handle_jobs",
                Params = new JsonHandleJobsRequestDto
                {
                    CommonJobParams = new CommonJobParamsDto
                    {
                        Mode = "write",
                        RegionalVariant = regionalVariant,
                        StyleVariant = styleVariant,
                    },
                    Jobs = jobDtos,
                    Timestamp = timestamp,
                    Lang = new LangDto
                    {
                        SourceLanguage = targetLangCode,
                        TargetLanguage = targetLangCode,
                    },
                },
                Id = id,
            });
    }

    /// <summary>
    /// Builds the job DTOs used by the translation and rewrite request factory methods.
    /// </summary>
    private static JobDto[] BuildJobDtos(
        string sourceText,
        SplitIntoSentencesResponseDto splitIntoSentencesResponseDto,
        string styleVariant = null,
        string[] writeVariantRequests = null)
    {
        // Fallback when no split is usable: one job with id 1 holding the whole source text and no
        // context.
        if (splitIntoSentencesResponseDto == null || !splitIntoSentencesResponseDto.Texts.Any())
        {
            return
            [
                new JobDto
                {
                    Sentences =
                    [
                        new SentenceRequestDto { Id = 1, Text = sourceText },
                    ],
                    StyleVariant = styleVariant,
                    WriteVariantRequests = writeVariantRequests,
                },
            ];
        }

        // sentenceId runs from 1 across all texts and chunks, so ids follow the flattened sentence
        // order.
        var jobDtos = new System.Collections.Generic.List<JobDto>();
        var previousSentences = new System.Collections.Generic.List<string>();
        var sentenceId = 1;

        // If texts exist but none holds a sentence, no jobs are built and an empty array is
        // returned instead of the fallback job.
        foreach (var textResponseDto in splitIntoSentencesResponseDto.Texts)
        {
            foreach (var chunkResponseDto in textResponseDto.Chunks)
            {
                foreach (var sentenceResponseDto in chunkResponseDto.Sentences)
                {
                    // ToArray takes a snapshot, so sentences added to previousSentences later do
                    // not change this job's context.
                    var currentBackendJobDto = new JobDto
                    {
                        Sentences = [new SentenceRequestDto { Id = sentenceId, Text = sentenceResponseDto.Text }],
                        ContextBefore = previousSentences.ToArray(),
                        StyleVariant = styleVariant,
                        WriteVariantRequests = writeVariantRequests,
                    };

                    jobDtos.Add(currentBackendJobDto);

                    ++sentenceId;

                    previousSentences.Add(sentenceResponseDto.Text);

                    // Keeps at most five preceding sentences: adding the sixth drops the first, so
                    // the seventh job sees sentences 2 to 6; context runs across line boundaries.
                    if (previousSentences.Count > 5)
                    {
                        previousSentences.RemoveAt(0);
                    }
                }
            }
        }

        // Every job but the last gets the next sentence as context after. With 4 jobs, jobs 0 to
        // 2 get it, and a single job gets none.
        for (var i = 0; i < jobDtos.Count - 1; ++i)
        {
            // The following sentence is used even when it belongs to another line.
            jobDtos[i].ContextAfter =
            [
                jobDtos[i + 1].Sentences[0].Text,
            ];
        }

        return jobDtos.ToArray();
    }
}
