/*
 * Starts and stops the plugin inside the host front application. The constructor first configures
 * the Serilog logger, then initializes the plugin context and view session, and finally hands the
 * subscriptions stack to Main.Run, which can push disposables onto it. Any startup failure is
 * written to the host log instead of being thrown. Dispose reverses this: it stops Main, disposes
 * the subscriptions in last-in-first-out order, shuts down the view session and then flushes
 * Serilog, guarding each step so one failure does not skip the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Plugin.Extension;
using Serilog;

namespace Plugin
{
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Main.Run fills this stack, so Dispose releases the subscriptions in the reverse of the
        /// order they were added.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            
            try {
                // The logger is set up first so that log calls from the later startup steps reach
                // its sinks.
                InitializeComponents();
                Awesome.Iiko.ViewSession.ViewSession.Initialize();
                Plugin.Ixtano.Main.Run(subscriptions);
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", "iiko-ixtano", Consts.ReleaseVersion, "dev");
            } catch (Exception e){
                // The host log is used here because it does not depend on the Serilog setup, which
                // may itself be what failed.
                PluginContext.Log.Error(e.Message, e);
            }
            
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            Plugin.Ixtano.PluginContext.Initialize();
        }

        /// <summary>
        /// Sentry turns Information and higher events into breadcrumbs, keeping up to 300 of them,
        /// but only sends Warning and higher as events. So the Warning logged at startup becomes a
        /// Sentry event.
        /// </summary>
        private static void InitializeLogger() {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", "iiko-ixtano")
                .Enrich.WithProperty("SourceName", "plugin")
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", "dev")
                .WriteTo.Sentry(item => {
                // @formatter:off
                item.Dsn = "https://00000000000000000000000000000000@sentry.example/1";
                item.SendDefaultPii = true;
                item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                item.MaxBreadcrumbs = 300;
                item.Environment = "dev";
                item.Release = Consts.ReleaseVersion;
                item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                item.DefaultTags.Add("ProjectName", "iiko-ixtano");
                item.DefaultTags.Add("SourceName", "plugin");
                item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                item.DefaultTags.Add("ReleaseType", "dev");
                // This queries the host. If the query throws, CreateLogger is never reached and
                // the constructor's catch skips the rest of startup.
                AddIikoTags(item);
                // @formatter:on
            })
                .WriteTo.IikoSink(null)
                .CreateLogger();
        }

        /// <summary>
        /// The tags are read once, when the logger is built, so they describe the terminal and
        /// restaurant as they were at startup.
        /// </summary>
        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item) {
            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }

        public void Dispose()
        {
            // InvalidComObjectException is ignored silently; any other exception is logged and
            // teardown carries on.
            try {
                Plugin.Ixtano.Main.Stop();
            }
            catch (InvalidComObjectException) {
                // pass
            }
            catch (Exception e) {
                PluginContext.Log.Error(e.Message, e);
            }
            
            while(subscriptions.Any()) {
                try {
                    // Pop removes the item before Dispose runs, so a subscription that throws is
                    // not retried and the loop still ends.
                    subscriptions.Pop().Dispose();
                }
                catch (InvalidComObjectException) {
                    // pass
                }
                catch(Exception e) {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try {
                Awesome.Iiko.ViewSession.ViewSession.Shutdown();
            }
            catch (Exception e) {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushing comes last so the errors logged above are delivered. The final message uses
            // the host log because Serilog is closed by then.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
