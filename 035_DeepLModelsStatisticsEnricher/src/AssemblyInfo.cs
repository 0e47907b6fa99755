namespace DeepL.Models.Statistics.Enricher;
internal class AssemblyInfo
{
}
