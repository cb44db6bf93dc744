using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

// The start run inside the test's process, in a load context of its own so that the game's statics
// are its own: for what only a test's own call may do (make the billing stand-in pay or refuse).
public sealed class InProcess : IDisposable
{
    static readonly string Dir = Path.GetDirectoryName(typeof(InProcess).Assembly.Location);
    readonly Context context = new Context();
    public string Output;
    string data;

    sealed class Context : AssemblyLoadContext
    {
        public Context() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Dir, name.Name + ".dll");
            return name.Name is "Game" or "Stubs" or "Host" ? LoadFromAssemblyPath(path) : null;
        }
    }

    public InProcess()
    {
        foreach (string name in new[] { "Stubs", "Game", "Host" })
            context.LoadFromAssemblyName(new AssemblyName(name));
    }

    public Type Type(string name) { return context.Assemblies.Select(a => a.GetType(name)).First(t => t != null); }

    public object Call(string type, string method, params object[] args) { return Type(type).GetMethod(method).Invoke(null, args); }

    public InProcess Run(string data, params string[] commands)
    {
        this.data = data;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        StringWriter output = new StringWriter();
        Call("Host.Program", "Run", new StringReader(string.Join("\n", commands)), output, new string[0]);
        Output = output.ToString();
        return this;
    }

    // Removes the run's data folder.
    public void Dispose() { Directory.Delete(data, true); }
}

// The in-process sessions set the data folder for the whole process: their tests run one at a time.
[Xunit.CollectionDefinition("InProcess", DisableParallelization = true)]
public class InProcessCollection { }
