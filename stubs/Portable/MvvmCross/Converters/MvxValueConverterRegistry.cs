// Stands in for MvvmCross's value converter registry.
using System.Collections.Concurrent;

namespace MvvmCross.Converters
{
    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private readonly ConcurrentDictionary<string, IMvxValueConverter> _converters = new ConcurrentDictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter) => _converters[name] = converter;

        public IMvxValueConverter Find(string name) => _converters.TryGetValue(name, out var converter) ? converter : null;
    }
}
