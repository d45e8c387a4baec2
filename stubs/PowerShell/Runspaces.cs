// Stand-in for PowerShell (System.Management.Automation) off Windows: a runspace whose
// pipeline runs nothing and records each command it is given, one line per command
// ("Name -Param value" or the script text), appended to the file named by the environment
// variable POWERSHELL_STANDIN_LOG, else powershell-standin.log in the temp folder.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace System.Management.Automation
{
    public class PSObject
    {
        public PSObject(object obj)
        {
            BaseObject = obj;
        }

        public object BaseObject { get; private set; }
    }
}

namespace System.Management.Automation.Runspaces
{
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace()
        {
            return new Runspace();
        }
    }

    public class Runspace : IDisposable
    {
        internal Runspace()
        {
        }

        public bool IsOpen { get; private set; }

        public void Open()
        {
            IsOpen = true;
        }

        public Pipeline CreatePipeline()
        {
            if (!IsOpen)
                throw new InvalidOperationException("The runspace is not open.");
            return new Pipeline();
        }

        public void Dispose()
        {
            IsOpen = false;
        }
    }

    public class Pipeline : IDisposable
    {
        internal Pipeline()
        {
            Commands = new CommandCollection();
        }

        public CommandCollection Commands { get; private set; }

        public static string LogPath
        {
            get { return Environment.GetEnvironmentVariable("POWERSHELL_STANDIN_LOG") ?? Path.Combine(Path.GetTempPath(), "powershell-standin.log"); }
        }

        public Collection<PSObject> Invoke()
        {
            // Unlike PowerShell, which runs the commands and returns their output, this only
            // appends one line per command to LogPath and returns an empty collection.
            File.AppendAllLines(LogPath, Commands.Select(c => c.ToString()));
            return new Collection<PSObject>();
        }

        public void Dispose()
        {
        }
    }

    public class CommandCollection : Collection<Command>
    {
        public void AddScript(string scriptContents)
        {
            Add(new Command(scriptContents, true));
        }
    }

    public class Command
    {
        public Command(string command) : this(command, false)
        {
        }

        public Command(string command, bool isScript)
        {
            CommandText = command;
            IsScript = isScript;
            Parameters = new CommandParameterCollection();
        }

        public string CommandText { get; private set; }
        public bool IsScript { get; private set; }
        public CommandParameterCollection Parameters { get; private set; }

        public override string ToString()
        {
            return CommandText + string.Concat(Parameters.Select(p => " -" + p.Name + (p.Value == null ? string.Empty : " " + p.Value)));
        }
    }

    public class CommandParameter
    {
        public CommandParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class CommandParameterCollection : Collection<CommandParameter>
    {
        public void Add(string name, object value)
        {
            Add(new CommandParameter(name, value));
        }
    }
}
