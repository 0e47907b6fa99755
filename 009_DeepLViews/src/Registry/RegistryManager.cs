/*
 * Wraps registry base keys in an adapter so callers walk subkeys one name at a time through
 * IRegistryKey and read their values.
 */
using DeepL.Utilities.DI;
using DeepL.ViewModels.Registry;
using Microsoft.Win32;

namespace DeepL.Views.Registry
{
    /// <summary>
    /// The Windows registry (64-bit view), read only.
    /// </summary>
    internal sealed class RegistryManager : IRegistryManager, IContainerInstance
    {
        /// <summary>
        /// Every space but LocalMachine maps to the current user's hive; this never returns null.
        /// </summary>
        public IRegistryKey? OpenRegistrySpaceKey(RegistrySpace registrySpace) =>
            new RegistryKeyAdapter(RegistryKey.OpenBaseKey(
                registrySpace == RegistrySpace.LocalMachine ? RegistryHive.LocalMachine : RegistryHive.CurrentUser,
                RegistryView.Registry64));

        private sealed class RegistryKeyAdapter : IRegistryKey
        {
            private readonly RegistryKey key;

            public RegistryKeyAdapter(RegistryKey key) => this.key = key;

            /// <summary>
            /// A missing subkey yields null, not an adapter.
            /// </summary>
            public IRegistryKey? OpenSubKey(string name) => key.OpenSubKey(name) is { } subKey ? new RegistryKeyAdapter(subKey) : null;

            public object? GetValue(string name) => key.GetValue(name);
        }
    }
}
