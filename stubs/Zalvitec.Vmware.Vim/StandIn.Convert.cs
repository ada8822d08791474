// Stands in for VMware's vSphere API: copies the proxy data objects of one API version (namespace) into another's,
// so that one in-memory vCenter (kept in the Vim50 types) answers every version's VimService.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zalvitec.Vmware.StandIn
{
    internal static class VimConvert
    {
        internal const string Canonical = "Zalvitec.Vmware.Vim50";
        static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        static Type Find(string ns, Type src)
        {
            for (Type t = src; t != null && t != typeof(object); t = t.BaseType)
            {
                string key = ns + "." + t.Name;
                Type found;
                lock (Types)
                    if (!Types.TryGetValue(key, out found))
                        Types[key] = found = typeof(VimConvert).Assembly.GetType(key);
                if (found != null) return found;
            }
            return null;
        }

        static bool IsProxy(Type t) => t.Namespace != null && t.Namespace.StartsWith("Zalvitec.Vmware.Vim") && t.Assembly == typeof(VimConvert).Assembly;

        /// <summary>The same value in the types of namespace ns (data objects, enums and arrays of them are copied by name).</summary>
        internal static object To(object value, string ns) => Map(value, ns, false);

        /// <summary>A deep copy of a data object (same version).</summary>
        internal static object Clone(object value) => value == null ? null : Map(value, value.GetType().IsArray ? value.GetType().GetElementType().Namespace : value.GetType().Namespace, true);

        static object Map(object value, string ns, bool clone)
        {
            if (value == null) return null;
            Type src = value.GetType();
            if (src.IsArray)
            {
                Type el = src.GetElementType();
                if (!IsProxy(el) || (el.Namespace == ns && !clone)) return value;
                Type tel = Find(ns, el);
                if (tel == null) return null;
                var a = (Array)value;
                var r = Array.CreateInstance(tel, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Map(a.GetValue(i), ns, clone), i);
                return r;
            }
            if (!IsProxy(src) || (src.Namespace == ns && !clone) || src.IsEnum && clone) return value;
            Type target = Find(ns, src);
            if (target == null) return null;
            if (target.IsEnum) return Enum.Parse(target, value.ToString());
            object o = Activator.CreateInstance(target);
            foreach (FieldInfo tf in target.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo sf = src.GetField(tf.Name, BindingFlags.Public | BindingFlags.Instance);
                if (sf == null) continue;
                object v = Map(sf.GetValue(value), ns, clone);
                if (v == null || tf.FieldType.IsInstanceOfType(v)) tf.SetValue(o, v);
            }
            return o;
        }
    }
}
