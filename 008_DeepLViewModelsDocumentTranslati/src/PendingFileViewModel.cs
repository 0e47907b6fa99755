/*
 * Wraps a pending file path together with its file name for display. Equality, hashing and
 * ToString use only the full path, so two instances with the same path count as duplicates.
 */
using DeepL.Utilities.Extensions;

namespace DeepL.ViewModels.DocumentTranslation;

public class PendingFileViewModel
{
	public string FullFilename { get; }
	public string DisplayName { get; }

	public PendingFileViewModel(string fullFilename)
	{
		FullFilename = fullFilename;
		DisplayName = fullFilename.GetFileName();
	}

	public override bool Equals(object? obj) => obj is PendingFileViewModel other && other.FullFilename.Equals(FullFilename);
	public override int GetHashCode() => FullFilename.GetHashCode();
	public override string ToString() => FullFilename;
}
