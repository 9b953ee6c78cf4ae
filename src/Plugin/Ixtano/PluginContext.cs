/*
 * Gives a Serilog logger that carries PluginName; Initialize binds it to the global logger set at
 * that moment, and Log is null before then.
 */
using Plugin.Extension;
using Serilog;

namespace Plugin.Ixtano
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("PluginName", Consts.PluginName);
        }
    }
}
