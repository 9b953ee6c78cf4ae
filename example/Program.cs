// Stands in for iikoFront: a console log, and a terminal and restaurant from the arguments.
using System;
using Resto.Front.Api;

// Both host services are set before EntryPoint is built, since the plugin starts and logs in its
// constructor.
var host = new Host(args);
PluginContext.Log = host;
PluginContext.Operations = host;
var plugin = new Plugin.EntryPoint();
// The plugin runs until Enter is pressed; Dispose then stops it.
Console.ReadLine();
plugin.Dispose();

class Host(string[] args) : ILog, IOperationService, ITerminal, IRestaurant
{
    public Guid Id { get; } = Guid.NewGuid();
    /// <summary>
    /// The names and department code come from the first three arguments; with fewer arguments,
    /// reading them throws IndexOutOfRangeException.
    /// </summary>
    string ITerminal.Name => args[0];
    string IRestaurant.Name => args[1];
    public string DepartmentCode => args[2];

    public ITerminal GetHostTerminal() => this;
    public IRestaurant GetHostRestaurant() => this;

    public void Info(string message) => Console.WriteLine("INFO  " + message);
    public void Warn(string message) => Console.WriteLine("WARN  " + message);
    public void Error(string message) => Console.WriteLine("ERROR " + message);
    /// <summary>
    /// The exception is dropped and only the message is printed.
    /// </summary>
    public void Error(string message, Exception exception) => Error(message);
}
