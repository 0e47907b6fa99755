using System.Diagnostics.CodeAnalysis;



namespace DeepL.Models.Cryptography;

internal class AssemblyInfo
{
}
