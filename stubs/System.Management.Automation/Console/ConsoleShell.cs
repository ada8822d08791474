// Stand-in for the Windows PowerShell console (powershell.exe): loads a snap-in's assembly (Add-PSSnapin <name> finds it
// among the assemblies of the current folder; an assembly path on the command line loads it at once), finds its cmdlets
// by their Cmdlet attribute and runs the lines typed or piped in: `Verb-Noun -Name value <positional> -Switch`, quoted
// strings, a,b,c arrays, `$x = ...`, `$x`, `$x[0]`, `$x.Name`, and `A | B` pipelines bound by value and by property
// name. It prints each output object's public properties and each error's message ("Verb-Noun : message").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Text;

namespace Microsoft.PowerShell
{
    public static class ConsoleShell
    {
        private static readonly Dictionary<string, Type> Cmdlets = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, object> Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static int Main(string[] args)
        {
            foreach (string path in args)
            {
                AddCmdlets(Assembly.LoadFrom(Path.GetFullPath(path)));
            }
            bool interactive = !Console.IsInputRedirected;
            while (true)
            {
                if (interactive)
                {
                    Console.Write("PS " + Environment.CurrentDirectory + "> ");
                }
                string line = Console.ReadLine();
                if (line == null || line.Trim() == "exit")
                {
                    return 0;
                }
                try
                {
                    Run(line.Trim());
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                Console.Out.Flush();
            }
        }

        private static Type[] TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();   // those that name what Mono lacks stay out
            }
        }

        private static void AddCmdlets(Assembly assembly)
        {
            foreach (Type type in TypesOf(assembly))
            {
                var cmdlet = (CmdletAttribute)type.GetCustomAttributes(typeof(CmdletAttribute), false).FirstOrDefault();
                if (cmdlet != null && typeof(Cmdlet).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    Cmdlets[cmdlet.VerbName + "-" + cmdlet.NounName] = type;
                }
            }
        }

        /// <summary>Add-PSSnapin: the assembly of the current folder whose PSSnapIn carries that name.</summary>
        private static void AddSnapIn(string name)
        {
            foreach (string path in Directory.GetFiles(Environment.CurrentDirectory, "*.dll"))
            {
                Assembly assembly;
                try
                {
                    if (!AssemblyName.GetAssemblyName(path).Name.Equals(typeof(Cmdlet).Assembly.GetName().Name) &&
                        !Assembly.ReflectionOnlyLoadFrom(path).GetReferencedAssemblies().Any(a => a.Name == typeof(Cmdlet).Assembly.GetName().Name))
                    {
                        continue;
                    }
                    assembly = Assembly.LoadFrom(path);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                foreach (Type type in TypesOf(assembly).Where(t => typeof(PSSnapIn).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    if (((PSSnapIn)Activator.CreateInstance(type)).Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        AddCmdlets(assembly);
                        return;
                    }
                }
            }
            throw new ArgumentException("Add-PSSnapin : The Windows PowerShell snap-in '" + name + "' is not installed on this computer.");
        }

        private static void Run(string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            string variable = null;
            if (line.StartsWith("$") && line.Contains("="))
            {
                variable = line.Substring(1, line.IndexOf('=') - 1).Trim();
                line = line.Substring(line.IndexOf('=') + 1).Trim();
            }
            List<object> output = RunPipeline(Tokenize(line));
            if (variable != null)
            {
                Variables[variable] = output.Count == 0 ? null : output.Count == 1 ? output[0] : output.ToArray();
                return;
            }
            foreach (object item in output)
            {
                Print(item);
            }
        }

        #region Tokens

        private class Token
        {
            public string Parameter;   // -Name
            public object Value;
            public bool IsValue;
            public bool IsWord;        // unquoted: a command's name where a pipeline element starts
            public bool IsPipe;
        }

        private static List<Token> Tokenize(string line)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < line.Length)
            {
                char c = line[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '|')
                {
                    tokens.Add(new Token { IsPipe = true });
                    i++;
                }
                else if (c == '-' && i + 1 < line.Length && char.IsLetter(line[i + 1]))
                {
                    int start = ++i;
                    while (i < line.Length && (char.IsLetterOrDigit(line[i]) || line[i] == '_'))
                    {
                        i++;
                    }
                    tokens.Add(new Token { Parameter = line.Substring(start, i - start) });
                    if (i < line.Length && line[i] == ':')
                    {
                        i++;
                    }
                }
                else
                {
                    bool word = c != '\'' && c != '"' && c != '$';
                    var items = new List<object> { ReadValue(line, ref i) };
                    while (i < line.Length && line[i] == ',')
                    {
                        i++;
                        items.Add(ReadValue(line, ref i));
                    }
                    tokens.Add(new Token { IsValue = true, IsWord = word && items.Count == 1, Value = items.Count == 1 ? items[0] : items.ToArray() });
                }
            }
            return tokens;
        }

        private static object ReadValue(string line, ref int i)
        {
            if (line[i] == '\'' || line[i] == '"')
            {
                char quote = line[i];
                var text = new StringBuilder();
                for (i++; i < line.Length; i++)
                {
                    if (line[i] == quote && (i + 1 == line.Length || line[i + 1] != quote))
                    {
                        break;
                    }
                    if (line[i] == quote)
                    {
                        i++;
                    }
                    text.Append(line[i]);
                }
                i++;
                return text.ToString();
            }
            int start = i;
            while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != '|' && line[i] != ',')
            {
                i++;
            }
            string word = line.Substring(start, i - start);
            if (!word.StartsWith("$"))
            {
                return word;
            }
            switch (word.Substring(1).ToLowerInvariant())
            {
                case "true": return true;
                case "false": return false;
                case "null": return null;
            }
            object value;
            string[] path = word.Substring(1).Split('.');   // $x, $x[n], $x.Property
            string[] index = path[0].TrimEnd(']').Split('[');
            if (!Variables.TryGetValue(index[0], out value))
            {
                throw new ArgumentException("The variable '" + word + "' cannot be retrieved because it has not been set.");
            }
            value = index.Length == 1 ? value : Enumerate(value).ElementAtOrDefault(int.Parse(index[1]));
            foreach (string property in path.Skip(1))
            {
                value = value == null ? null : value.GetType().GetProperty(property).GetValue(value, null);
            }
            return value;
        }

        #endregion

        #region Pipeline

        private static List<object> RunPipeline(List<Token> tokens)
        {
            List<object> input = null;
            while (tokens.Count > 0)
            {
                int end = tokens.FindIndex(t => t.IsPipe);
                List<Token> command = end < 0 ? tokens : tokens.GetRange(0, end);
                tokens = end < 0 ? new List<Token>() : tokens.GetRange(end + 1, tokens.Count - end - 1);
                if (command.Count == 0 || !command[0].IsValue)
                {
                    throw new ArgumentException("An empty pipe element is not allowed.");
                }
                if ("Add-PSSnapin".Equals(command[0].Value as string, StringComparison.OrdinalIgnoreCase))
                {
                    AddSnapIn(command.Last().Value as string);
                    input = new List<object>();
                    continue;
                }
                if (command.Count == 1 && input == null && !command[0].IsWord)
                {
                    input = Enumerate(command[0].Value).ToList();   // a value or $x as the first element
                    continue;
                }
                input = new Command(command).Invoke(input);
            }
            return input ?? new List<object>();
        }

        private static IEnumerable<object> Enumerate(object value)
        {
            if (value is IEnumerable && !(value is string))
            {
                return ((IEnumerable)value).Cast<object>();
            }
            return value == null ? new object[0] : new[] { value };
        }

        private class Parameter
        {
            public PropertyInfo Property;
            public ParameterAttribute[] Attributes;

            public ParameterAttribute In(string set)
            {
                return Attributes.FirstOrDefault(a => a.ParameterSetName == set || a.ParameterSetName == ParameterAttribute.AllParameterSets);
            }
        }

        /// <summary>One command of a pipeline: its cmdlet, its arguments bound in the first parameter set they fit.</summary>
        private class Command : ICommandRuntime
        {
            private readonly string _name;
            private readonly Type _type;
            private readonly List<Parameter> _parameters;
            private readonly List<Token> _arguments;
            private readonly List<object> _output = new List<object>();
            private Cmdlet _cmdlet;
            private string _set;
            private HashSet<Parameter> _bound;

            public Command(List<Token> command)
            {
                _name = command[0].Value as string;
                if (_name == null || !Cmdlets.TryGetValue(_name, out _type))
                {
                    throw new ArgumentException("The term '" + command[0].Value + "' is not recognized as the name of a cmdlet.");
                }
                _parameters = _type.GetProperties()
                    .Select(p => new Parameter { Property = p, Attributes = (ParameterAttribute[])p.GetCustomAttributes(typeof(ParameterAttribute), true) })
                    .Where(p => p.Attributes.Length > 0).ToList();
                _arguments = command.Skip(1).ToList();
            }

            public List<object> Invoke(List<object> input)
            {
                string[] sets = _parameters.SelectMany(p => p.Attributes).Select(a => a.ParameterSetName)
                    .Where(s => s != ParameterAttribute.AllParameterSets).Distinct().DefaultIfEmpty(ParameterAttribute.AllParameterSets).ToArray();
                Exception error = null;
                foreach (string set in sets)
                {
                    try
                    {
                        Bind(set, input != null);
                        break;
                    }
                    catch (ArgumentException e)
                    {
                        error = error ?? e;
                        _cmdlet = null;
                    }
                }
                if (_cmdlet == null)
                {
                    throw new ArgumentException(_name + " : " + error.Message);
                }
                try
                {
                    Call("BeginProcessing");
                    foreach (object item in input ?? new List<object> { null })
                    {
                        if (input != null)
                        {
                            try
                            {
                                BindPipeline(item);
                            }
                            catch (ArgumentException e)
                            {
                                throw new ArgumentException(_name + " : " + e.Message);
                            }
                        }
                        Call("ProcessRecord");
                    }
                    Call("EndProcessing");
                }
                catch (TerminatingError e)
                {
                    WriteError(e.Record);
                }
                return _output;
            }

            private void Bind(string set, bool pipeline)
            {
                _set = set;
                _cmdlet = (Cmdlet)Activator.CreateInstance(_type);
                _cmdlet.CommandRuntime = this;
                _bound = new HashSet<Parameter>();
                var positional = new Queue<Parameter>(_parameters.Where(p => p.In(set) != null && p.In(set).Position >= 0).OrderBy(p => p.In(set).Position));
                for (int i = 0; i < _arguments.Count; i++)
                {
                    Token token = _arguments[i];
                    Parameter parameter;
                    if (token.Parameter != null)
                    {
                        parameter = Find(token.Parameter);
                        if (parameter.In(set) == null)
                        {
                            throw new ArgumentException("Parameter set cannot be resolved using the specified named parameters.");
                        }
                        Type type = parameter.Property.PropertyType;
                        bool flag = (type == typeof(bool) || type == typeof(bool?)) && (i + 1 == _arguments.Count || !_arguments[i + 1].IsValue);
                        Set(parameter, flag ? true : i + 1 < _arguments.Count && _arguments[i + 1].IsValue ? _arguments[++i].Value : Missing(token.Parameter));
                        continue;
                    }
                    while (positional.Count > 0 && _bound.Contains(positional.Peek()))
                    {
                        positional.Dequeue();
                    }
                    if (positional.Count == 0)
                    {
                        throw new ArgumentException("A positional parameter cannot be found that accepts argument '" + token.Value + "'.");
                    }
                    Set(positional.Dequeue(), token.Value);
                }
                CheckMandatory(pipeline);
            }

            private object Missing(string name)
            {
                throw new ArgumentException("Missing an argument for parameter '" + name + "'.");
            }

            private Parameter Find(string name)
            {
                Parameter[] found = _parameters.Where(p => p.Property.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).ToArray();
                if (found.Length == 0)
                {
                    found = _parameters.Where(p => p.Property.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase)).ToArray();
                }
                if (found.Length != 1)
                {
                    throw new ArgumentException("A parameter cannot be found that matches parameter name '" + name + "'.");
                }
                return found[0];
            }

            private void CheckMandatory(bool pipeline)
            {
                foreach (Parameter parameter in _parameters.Where(p => p.In(_set) != null && p.In(_set).Mandatory && !_bound.Contains(p)))
                {
                    ParameterAttribute attribute = parameter.In(_set);
                    if (!pipeline || !(attribute.ValueFromPipeline || attribute.ValueFromPipelineByPropertyName))
                    {
                        throw new ArgumentException("Cannot process command because of one or more missing mandatory parameters: " + parameter.Property.Name + ".");
                    }
                }
            }

            /// <summary>Binds an input object by value, else its properties by name, to the parameters the command line left.</summary>
            private void BindPipeline(object item)
            {
                var open = _parameters.Where(p => p.In(_set) != null && !_bound.Contains(p)).ToList();
                Parameter byValue = open.FirstOrDefault(p => p.In(_set).ValueFromPipeline && item != null && p.Property.PropertyType.IsInstanceOfType(item))
                    ?? open.FirstOrDefault(p => p.In(_set).ValueFromPipeline && item != null && p.Property.PropertyType.IsArray && p.Property.PropertyType.GetElementType().IsInstanceOfType(item));
                var bound = new HashSet<Parameter>();
                if (byValue != null)
                {
                    Set(byValue, item);
                    bound.Add(byValue);
                }
                foreach (Parameter parameter in open.Where(p => p != byValue && p.In(_set).ValueFromPipelineByPropertyName))
                {
                    PropertyInfo property = item == null ? null : item.GetType().GetProperty(parameter.Property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property != null)
                    {
                        Set(parameter, property.GetValue(item, null));
                        bound.Add(parameter);
                    }
                }
                CheckMandatory(false);
                _bound.ExceptWith(bound);
            }

            private void Set(Parameter parameter, object value)
            {
                object converted;
                try
                {
                    converted = Convert(value, parameter.Property.PropertyType);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("Cannot bind parameter '" + parameter.Property.Name + "'. Cannot convert value \"" + value + "\" to type \"" + parameter.Property.PropertyType + "\": " + e.Message);
                }
                var validate = (ValidateNotNullOrEmptyAttribute)parameter.Property.GetCustomAttributes(typeof(ValidateNotNullOrEmptyAttribute), true).FirstOrDefault();
                if (validate != null)
                {
                    try
                    {
                        validate.Validate(converted);
                    }
                    catch (ArgumentException e)
                    {
                        throw new ArgumentException("Cannot validate argument on parameter '" + parameter.Property.Name + "'. " + e.Message);
                    }
                }
                parameter.Property.SetValue(_cmdlet, converted, null);
                _bound.Add(parameter);
            }

            private void Call(string method)
            {
                try
                {
                    typeof(Cmdlet).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_cmdlet, null);
                }
                catch (TargetInvocationException e)
                {
                    if (e.InnerException is TerminatingError)
                    {
                        throw e.InnerException;
                    }
                    throw new TerminatingError(new ErrorRecord(e.InnerException, "", ErrorCategory.NotSpecified, null));
                }
            }

            public void WriteObject(object sendToPipeline) { _output.Add(sendToPipeline); }
            public void WriteError(ErrorRecord errorRecord) { Console.WriteLine(_name + " : " + errorRecord.Exception.Message); }
            public void WriteWarning(string text) { Console.WriteLine("WARNING: " + text); }
            public void WriteDebug(string text) { }
            public bool ShouldProcess(string target) { return true; }
            public void ThrowTerminatingError(ErrorRecord errorRecord) { throw new TerminatingError(errorRecord); }
        }

        private class TerminatingError : Exception
        {
            public readonly ErrorRecord Record;

            public TerminatingError(ErrorRecord record)
            {
                Record = record;
            }
        }

        #endregion

        #region Values

        /// <summary>Converts an argument to a parameter's type: string, numbers, bool, enum, Guid, DateTime, arrays and lists.</summary>
        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && typeof(IList).IsAssignableFrom(type) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                object[] items = Enumerate(value).Select(v => Convert(v, element)).ToArray();
                var list = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                {
                    if (type.IsArray)
                    {
                        list[i] = items[i];
                    }
                    else
                    {
                        list.Add(items[i]);
                    }
                }
                return list;
            }
            if (value is object[] && ((object[])value).Length == 1)
            {
                return Convert(((object[])value)[0], type);
            }
            string text = value is object[] ? string.Join(" ", (object[])value) : value.ToString();
            if (underlying == typeof(string))
            {
                return text;
            }
            if (underlying.IsEnum)
            {
                return Enum.Parse(underlying, text, true);
            }
            if (underlying == typeof(Guid))
            {
                return new Guid(text);
            }
            if (underlying == typeof(DateTime))
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            }
            if (underlying == typeof(bool) && value is string)
            {
                return text == "1" || bool.Parse(text);
            }
            return System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
        }

        private static void Print(object item)
        {
            if (item == null)
            {
                return;
            }
            if (item is string || item.GetType().IsPrimitive || item is Guid || item is DateTime || item.GetType().IsEnum)
            {
                Console.WriteLine(item);
                return;
            }
            PropertyInfo[] properties = item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToArray();
            int width = properties.Select(p => p.Name.Length).DefaultIfEmpty(0).Max();
            Console.WriteLine();
            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(item, null);
                string text = value is IEnumerable && !(value is string)
                    ? "{" + string.Join(", ", ((IEnumerable)value).Cast<object>()) + "}"
                    : System.Convert.ToString(value, CultureInfo.InvariantCulture);
                Console.WriteLine(property.Name.PadRight(width) + " : " + text);
            }
        }

        #endregion
    }
}
