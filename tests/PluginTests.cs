/*
 * Acts as the plugin's iikoFront host and records each host log call as a line. Checks the lines
 * for start, stop and a failed start, the routing of IikoSink by level, and the tags on a Sentry
 * event.
 */
using System;
using System.Collections.Generic;
using Plugin;
using Plugin.Extension;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

// One class, as the tests share the static PluginContext; it is the host too.
public class PluginTests : ILog, IOperationService, ITerminal, IRestaurant
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts with an empty list and points
    /// PluginContext at itself again.
    /// </summary>
    private readonly List<string> lines = new();
    private bool restaurantFails;

    public PluginTests()
    {
        PluginContext.Log = this;
        PluginContext.Operations = this;
    }

    [Fact]
    public void StartsAndStops()
    {
        var plugin = new EntryPoint();
        SentryEvent sent = null;
        // The processor catches the event that the warning below produces, so its tags can be
        // read.
        SentrySdk.ConfigureScope(scope => scope.AddEventProcessor(e => sent = e));
        Log.Warning("w");
        plugin.Dispose();
        // Serilog renders the string property PluginName in quotes, hence "IxtanoPlugin".
        Assert.Equal(new[] { "Info \"IxtanoPlugin\" is running.", "Warn Start project:\"iiko-ixtano\", version:\"0.4.8\", env:\"dev\"",
            "Warn w", "Info \"IxtanoPlugin\" stopped.", "Info Plugin stopped." }, lines);
        Assert.Equal(("Till", "Cafe", "D1"), (sent.Tags["TerminalName"], sent.Tags["RestaurantName"], sent.Tags["DepartmentCode"]));
    }

    [Fact]
    public void IikoSinkRoutesByLevel()
    {
        var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger();
        // This renders as "a 1" because numbers are not quoted, and the exception goes through the
        // two-argument Error, which appends its type name.
        logger.Error(new InvalidOperationException(), "a {N}", 1);
        logger.Error("b");
        logger.Information("c");
        logger.Warning("d");
        Assert.Equal(new[] { "Error a 1 InvalidOperationException", "Error b", "Info c", "Warn d" }, lines);
    }

    [Fact]
    public void StartFailureIsLogged()
    {
        restaurantFails = true;
        new EntryPoint();
        // Only the error line is expected: once GetHostRestaurant throws, no running line is
        // written and the constructor does not throw.
        Assert.Equal(new[] { "Error no restaurant InvalidOperationException" }, lines);
    }

    void ILog.Info(string message) => lines.Add("Info " + message);
    void ILog.Warn(string message) => lines.Add("Warn " + message);
    void ILog.Error(string message) => lines.Add("Error " + message);
    void ILog.Error(string message, Exception exception) => lines.Add("Error " + message + " " + exception.GetType().Name);

    public ITerminal GetHostTerminal() => this;
    public IRestaurant GetHostRestaurant() => restaurantFails ? throw new InvalidOperationException("no restaurant") : this;
    public Guid Id => Guid.Empty;
    string ITerminal.Name => "Till";
    string IRestaurant.Name => "Cafe";
    public string DepartmentCode => "D1";
}
