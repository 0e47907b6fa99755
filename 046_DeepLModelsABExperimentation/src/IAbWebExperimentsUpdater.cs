/*
 * Contract for re-triggering the push of web experiments; takes and returns nothing.
 */
namespace DeepL.Models.ABExperimentation;

public interface IAbWebExperimentsUpdater
{
    void UpdateWebExperiments();
}
