/*
 * Copies an experiment's id, name and breakout into a read-only view model and turns its variant
 * into a plain number.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;

namespace DeepL.ViewModels.Translator.Browser
{
	public sealed class ABWebExperimentViewModel
	{
		public int Id { get; }

		public string Name { get; }

		public int Variant { get; }

		public int BreakoutId { get; }

		public ABWebExperimentViewModel(IABExperiment experiment)
		{
			Id = experiment.Id;
			Name = experiment.Name;
			// None and any unknown variant give 1, and Variant1 gives 2.
			Variant = experiment.Variant switch
			{
				ABVariant.None => 1,
				ABVariant.Variant1 => 2,
				_ => 1
			};
			BreakoutId = experiment.Breakout;
		}
	}
}
