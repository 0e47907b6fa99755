/*
 * Lets the A/B experiments update interval be set, without a getter.
 */
namespace DeepL.Models.OptionsHandling;

public interface ISetDeveloperOptions
{
    TimeSpan AbExperimentsUpdateInterval { set; }
}
