/*
 * Gives the views read access to the SimulateCefError developer option, forwarding each read to
 * the model's developer options without caching the value.
 */
using DeepL.Models.OptionsHandling;

namespace DeepL.ViewModels.OptionsHandling
{
    internal class ReadDeveloperOptionsProxy : IReadDeveloperOptionsProxy
    {
        private readonly IReadDeveloperOptions readDeveloperOptions;

        public ReadDeveloperOptionsProxy(IReadDeveloperOptions readDeveloperOptions)
        {
            this.readDeveloperOptions = readDeveloperOptions;
        }

        public bool SimulateCefError => readDeveloperOptions.SimulateCefError;
    }
}
