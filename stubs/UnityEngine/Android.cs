// Stand-in for the engine's Java bridge, AndroidJavaClass / AndroidJavaObject: there is no Android
// device here, so every call (class, method, arguments) is written to Engine.Log as "[android] ...".
// Calls that return a Java object hand back a recording AndroidJavaObject; a string field answers
// with its own name ("Class.FIELD"); anything else answers default.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public sealed class Record
        {
            public string ClassName, Method;
            public object[] Args;
            public bool IsField;
            public override string ToString() => IsField ? ClassName + "." + Method
                : (Method == "<new>" ? "new " + ClassName : ClassName + "." + Method) + "(" + string.Join(", ", Args.Select(Show)) + ")";
        }

        static int next;
        readonly string className, label;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            label = className + "#" + ++next;
            Add(className, "<new>", args);
        }
        protected AndroidJavaObject(string className, bool isClass) { this.className = label = className; }

        public void Call(string methodName, params object[] args) => Add(label, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(Add(label, methodName, args), false);
        public T GetStatic<T>(string fieldName) => Answer<T>(Add(className, fieldName, null, true), true);

        static Record Add(string owner, string method, object[] args, bool field = false)
        {
            var record = new Record { ClassName = owner, Method = method, Args = args ?? new object[0], IsField = field };
            Engine.Log.Add("[android] " + record);
            return record;
        }

        static T Answer<T>(Record call, bool field)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(call.ClassName + "." + call.Method, true);
            if (field && typeof(T) == typeof(string)) return (T)(object)(call.ClassName + "." + call.Method);
            return default;
        }

        static string Show(object arg) => arg is AndroidJavaObject o ? o.label : arg is string s ? "\"" + s.Replace("\n", "\\n") + "\"" : Convert.ToString(arg);
        public override string ToString() => label;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
