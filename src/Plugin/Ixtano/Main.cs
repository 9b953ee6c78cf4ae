using System;
using System.Collections.Generic;

namespace Plugin.Ixtano
{
    public static class Main
    {
        // {PluginName} is filled from the logger's context, set in PluginContext.Initialize
        public static void Run(Stack<IDisposable> subscriptions)
        {
            // The placeholder has no argument; the rendered context value is quoted, as in
            // "\"IxtanoPlugin\" is running.".
            PluginContext.Log.Information("{PluginName} is running.");
        }

        public static void Stop()
        {
            PluginContext.Log.Information("{PluginName} stopped.");
        }
    }
}
