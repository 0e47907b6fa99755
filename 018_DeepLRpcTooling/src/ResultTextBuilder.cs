using System;
using System.Linq;
using DeepL.Rpc.Tooling.Dto.HandleJobs;
using DeepL.Rpc.Tooling.Dto.SplitIntoSentences;

namespace DeepL.Rpc.Tooling;

internal static class ResultTextBuilder
{
    /// <summary>
    /// Builds the raw result text from the translation result, optionally reconstructing
    /// the original whitespace structure using the split-sentence response.
    /// When a split structure is available (e.g. sentence splitting was enabled), the result text
    /// preserves newlines and indentation from the original input. Without it, neighbouring sentences
    /// are concatenated directly without whitespace reconstruction.
    /// </summary>
    /// <param name="result">The translation result from the proxy.</param>
    /// <param name="splitSentencesResponse">The split-sentence response used to restore whitespace, or null to skip restoration.</param>
    public static string BuildResultText(JsonHandleJobsResponseDto result, SplitIntoSentencesResponseDto splitSentencesResponse)
    {
        return splitSentencesResponse != null
            ? BuildResultTextWithSplitStructure(result, splitSentencesResponse)
            : BuildResultTextWithoutSplitStructure(result);
    }

    /// <summary>
    /// Builds the result text by matching each source sentence with its translated counterpart
    /// and preserving the original whitespace structure (line prefixes and newlines).
    /// </summary>
    private static string BuildResultTextWithSplitStructure(JsonHandleJobsResponseDto result, SplitIntoSentencesResponseDto splitSentencesResponse)
    {
        var sourceSentences = CollectSourceSentences(splitSentencesResponse);
        var targetSentences = CollectTargetSentences(result);
        // The lookup is keyed by source text, so a sentence that occurs twice gets the translation
        // of its last occurrence in both places.
        var translationDictionary = BuildTranslationDictionary(sourceSentences, targetSentences);

        var stringBuilder = new System.Text.StringBuilder();

        // Each text yields one line break before it except the first, so the line breaks follow
        // the texts and not the sentences. A text whose sentences all miss the lookup still adds a
        // break, since the check only looks at whether anything has been written yet.
        foreach (var textResponseDto in splitSentencesResponse.Texts)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(Environment.NewLine);
            }

            foreach (var chunkResponseDto in textResponseDto.Chunks)
            {
                foreach (var sentenceResponseDto in chunkResponseDto.Sentences)
                {
                    var sourceSentenceText = sentenceResponseDto.Text;

                    // Source sentences with no entry in the lookup are left out of the output,
                    // prefix included.
                    if (!translationDictionary.TryGetValue(sourceSentenceText, out var targetSentenceText))
                    {
                        continue;
                    }

                    // Prefix holds the leading whitespace the splitter returned for this sentence,
                    // which is how indentation comes back.
                    stringBuilder.Append(sentenceResponseDto.Prefix);
                    stringBuilder.Append(targetSentenceText);
                }
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds the result text by concatenating translated sentences directly, inserting a space
    /// between consecutive sentences. No whitespace structure is reconstructed because no
    /// split-sentence response is available.
    /// </summary>
    private static string BuildResultTextWithoutSplitStructure(JsonHandleJobsResponseDto result)
    {
        var targetSentences = CollectTargetSentences(result);
        var stringBuilder = new System.Text.StringBuilder();

        foreach (var sentence in targetSentences)
        {
            // Null or empty translations are skipped, so they never leave a doubled space.
            if (string.IsNullOrEmpty(sentence))
            {
                continue;
            }

            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(' ');
            }

            stringBuilder.Append(sentence);
        }

        return stringBuilder.ToString();
    }

    /// <summary>Flattens all source sentences from the split-sentence response into a single array.</summary>
    private static string[] CollectSourceSentences(SplitIntoSentencesResponseDto splitSentencesResponse)
    {
        return splitSentencesResponse.Texts
            .SelectMany((SplitIntoSentencesTextResponseDto text) => text.Chunks)
            .SelectMany((SplitIntoSentencesChunkResponseDto chunk) => chunk.Sentences)
            .Select((SplitIntoSentencesSentenceResponseDto sentence) => sentence.Text)
            .ToArray();
    }

    /// <summary>
    /// Flattens all translated sentences from the tool response into a single array.
    /// </summary>
    private static string[] CollectTargetSentences(JsonHandleJobsResponseDto result)
    {
        // The sentences of every beam are flattened together, so several beams per translation
        // give more targets than there are sources, and the index pairing then shifts.
        return result.Translations
            .SelectMany((TranslationDto translation) => translation.Beams)
            .SelectMany((beam) => beam.Sentences)
            .Select((SentenceResponseDto sentence) => sentence.Text)
            .ToArray();
    }

    /// <summary>
    /// Builds a lookup dictionary that maps a source sentence text to its corresponding translated text.
    /// Both arrays must have the same length and correspond index by index.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, string> BuildTranslationDictionary(string[] sourceSentences, string[] targetSentences)
    {
        var dictionary = new System.Collections.Generic.Dictionary<string, string>();

        // The loop is driven by the source length. A shorter target array throws
        // IndexOutOfRangeException, and extra targets are ignored.
        for (var i = 0; i < sourceSentences.Length; ++i)
        {
            // The indexer assignment overwrites entries, so duplicate source texts do not throw.
            // The last index wins.
            dictionary[sourceSentences[i]] = targetSentences[i];
        }

        return dictionary;
    }
}
