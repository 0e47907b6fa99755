// ReSharper disable once CheckNamespace
// ReSharper disable once EmptyNamespace

namespace DeepL.Rpc.Glossary;

#pragma warning disable CA1515
public class AssemblyInfo
#pragma warning restore CA1515
{
}
