// Stand-in for Gurock SmartInspect: Session (the logging methods; each writes one line to the instance's connections).
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Gurock.SmartInspect
{
    public class Session
    {
        private int _checkpoint;

        public Session(SmartInspect parent, string name)
        {
            Parent = parent;
            Name = name;
            Active = true;
            Level = Level.Debug;
        }

        public SmartInspect Parent { get; private set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        public Level Level { get; set; }

        public bool IsOn(Level level)
        {
            return Active && Parent.Enabled && level >= Level && level >= Parent.Level;
        }

        private void Write(Level level, string title)
        {
            if (IsOn(level))
                Parent.Write(this, level, title);
        }

        private static string Format(string fmt, object[] args)
        {
            return args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
        }

        public void LogDebug(string title) { Write(Level.Debug, title); }
        public void LogDebug(string fmt, params object[] args) { Write(Level.Debug, Format(fmt, args)); }
        public void LogVerbose(string title) { Write(Level.Verbose, title); }
        public void LogVerbose(string fmt, params object[] args) { Write(Level.Verbose, Format(fmt, args)); }
        public void LogMessage(string title) { Write(Level.Message, title); }
        public void LogMessage(string fmt, params object[] args) { Write(Level.Message, Format(fmt, args)); }
        public void LogWarning(string title) { Write(Level.Warning, title); }
        public void LogWarning(string fmt, params object[] args) { Write(Level.Warning, Format(fmt, args)); }
        public void LogError(string title) { Write(Level.Error, title); }
        public void LogError(string fmt, params object[] args) { Write(Level.Error, Format(fmt, args)); }
        public void LogFatal(string title) { Write(Level.Fatal, title); }
        public void LogFatal(string fmt, params object[] args) { Write(Level.Fatal, Format(fmt, args)); }

        public void LogException(Exception e)
        {
            LogException(e == null ? null : e.Message, e);
        }

        public void LogException(string title, Exception e)
        {
            if (e == null) return;
            Write(Level.Error, title + Environment.NewLine + e);
        }

        public void LogSeparator(Level level)
        {
            Write(level, new string('-', 40));
        }

        public void AddCheckpoint(Level level)
        {
            int n = System.Threading.Interlocked.Increment(ref _checkpoint);
            Write(level, "Checkpoint #" + n);
        }

        public void ResetCheckpoint()
        {
            _checkpoint = 0;
        }

        public void LogObject(Level level, string title, object instance, bool nonPublic)
        {
            if (!IsOn(level)) return;
            var text = new StringBuilder(title);
            if (instance == null)
            {
                text.Append(" = null");
            }
            else
            {
                var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | (nonPublic ? BindingFlags.NonPublic : 0);
                Type type = instance.GetType();
                text.Append(" (").Append(type.FullName).Append(')');
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    object value;
                    try { value = field.GetValue(instance); } catch (Exception ex) { value = "<" + ex.GetType().Name + ">"; }
                    text.Append(Environment.NewLine).Append("  ").Append(field.Name).Append(" = ").Append(value ?? "null");
                }
                foreach (PropertyInfo property in type.GetProperties(flags))
                {
                    if (property.GetIndexParameters().Length > 0 || !property.CanRead) continue;
                    object value;
                    try { value = property.GetValue(instance, null); } catch (Exception ex) { value = "<" + ex.GetType().Name + ">"; }
                    text.Append(Environment.NewLine).Append("  ").Append(property.Name).Append(" = ").Append(value ?? "null");
                }
            }
            Write(level, text.ToString());
        }

        public void LogSystem(Level level)
        {
            if (!IsOn(level)) return;
            Write(level, string.Format(CultureInfo.InvariantCulture,
                "System: OS {0}, CLR {1}, machine {2}, user {3}, processors {4}, 64-bit process {5}, directory {6}",
                Environment.OSVersion, Environment.Version, Environment.MachineName, Environment.UserName,
                Environment.ProcessorCount, IntPtr.Size == 8, Environment.CurrentDirectory));
        }

        public void LogAppDomain(Level level, string title, AppDomain domain)
        {
            if (!IsOn(level) || domain == null) return;
            var text = new StringBuilder(title);
            text.Append(": ").Append(domain.FriendlyName).Append(", base ").Append(domain.BaseDirectory);
            foreach (Assembly assembly in domain.GetAssemblies())
                text.Append(Environment.NewLine).Append("  ").Append(assembly.FullName);
            Write(level, text.ToString());
        }

        public void Watch(Level level, string name, object value) { Write(level, "Watch " + name + " = " + (value ?? "null")); }
        public void WatchString(Level level, string name, string value) { Write(level, "Watch " + name + " = " + value); }
        public void WatchInt(Level level, string name, int value) { Write(level, "Watch " + name + " = " + value.ToString(CultureInfo.InvariantCulture)); }
        public void WatchDouble(Level level, string name, double value) { Write(level, "Watch " + name + " = " + value.ToString(CultureInfo.InvariantCulture)); }
        public void WatchDateTime(Level level, string name, DateTime value) { Write(level, "Watch " + name + " = " + value.ToString("o")); }

        public void EnterMethod(string methodName) { EnterMethod(Level.Debug, methodName); }
        public void EnterMethod(Level level, string methodName) { Write(level, "Enter method: " + methodName); }
        public void EnterMethod(object instance, string methodName) { EnterMethod(Level.Debug, instance.GetType().Name + "." + methodName); }
        public void LeaveMethod(string methodName) { LeaveMethod(Level.Debug, methodName); }
        public void LeaveMethod(Level level, string methodName) { Write(level, "Leave method: " + methodName); }
        public void LeaveMethod(object instance, string methodName) { LeaveMethod(Level.Debug, instance.GetType().Name + "." + methodName); }

        public void EnterThread(string threadName) { EnterThread(Level.Debug, threadName); }
        public void EnterThread(Level level, string threadName) { Write(level, "Enter thread: " + threadName); }
        public void LeaveThread(string threadName) { LeaveThread(Level.Debug, threadName); }
        public void LeaveThread(Level level, string threadName) { Write(level, "Leave thread: " + threadName); }

        public void EnterProcess(string processName) { EnterProcess(Level.Debug, processName); }
        public void EnterProcess(Level level, string processName) { Write(level, "Enter process: " + processName); }
        public void LeaveProcess(string processName) { LeaveProcess(Level.Debug, processName); }
        public void LeaveProcess(Level level, string processName) { Write(level, "Leave process: " + processName); }
    }
}
