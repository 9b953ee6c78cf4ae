using System;
using System.Collections.Generic;

namespace Plugin.Ixtano
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            PluginContext.Log.Information("{PluginName} is running.");
        }

        public static void Stop()
        {
            PluginContext.Log.Information("{PluginName} stopped.");
        }
    }
}
