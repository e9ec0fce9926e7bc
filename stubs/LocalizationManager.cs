// Small replacement for the LocalizationManager library, which is not on these machines. It adds a
// plug-in's translation files to the game's Localization: <name>.English.yml, then
// <name>.<selected language>.yml, from the plug-in's folder, each a YAML map of key to text.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BepInEx;
using YamlDotNet.Serialization;

namespace LocalizationManager
{
    public static class Localizer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Load()
        {
            Assembly plugin = Assembly.GetCallingAssembly();
            string pluginName = plugin.GetTypes().Select(type => type.GetCustomAttribute<BepInPlugin>())
                .First(metadata => metadata != null)!.Name;
            string folder = Path.GetDirectoryName(plugin.Location)!;
            foreach (string language in new[] { "English", Localization.instance.GetSelectedLanguage() }.Distinct())
            {
                string file = Path.Combine(folder, $"{pluginName}.{language}.yml");
                if (!File.Exists(file)) continue;
                Dictionary<string, string>? words =
                    new DeserializerBuilder().Build().Deserialize<Dictionary<string, string>?>(File.ReadAllText(file));
                foreach (KeyValuePair<string, string> word in words ?? new())
                    Localization.instance.AddWord(word.Key, word.Value);
            }
        }
    }
}
