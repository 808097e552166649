// Stand-in for the Unity engine: the Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI).
// A Java class "a.b.C" is the loaded C# type whose full name is "a.b.C" (an inner class "a.b.C$D" is
// the nested type "a.b.C+D"); calls go to its public methods, fields and properties by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What a Java exception becomes on the C# side.</summary>
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
        public AndroidJavaException(string message, Exception inner) : base(message, inner) { }
    }

    public static class AndroidJNI
    {
        /// <summary>Binds the calling thread to the Java VM; 0 means success.</summary>
        public static int AttachCurrentThread() => 0;
    }

    /// <summary>A Java object: here a C# object of the Java-class stand-in.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type mType;
        internal readonly object mInstance;

        /// <summary>Creates a new object of the Java class, with the constructor matching args.</summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            mType = FindClass(className);
            args = Unwrap(args);
            var ctor = mType.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), args));
            if (ctor == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor for class " + className + " with " + args.Length + " argument(s)");
            mInstance = Invoke(() => ctor.Invoke(args));
        }

        internal AndroidJavaObject(Type type, object instance) { mType = type; mInstance = instance; }

        public void Call(string methodName, params object[] args) => CallMethod(methodName, false, args);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => Convert<ReturnType>(CallMethod(methodName, false, args));
        public void CallStatic(string methodName, params object[] args) => CallMethod(methodName, true, args);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => Convert<ReturnType>(CallMethod(methodName, true, args));

        /// <summary>Reads a public static field or property of the class.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var field = mType.GetField(fieldName, flags);
            if (field != null) return Convert<FieldType>(field.GetValue(null));
            var prop = mType.GetProperty(fieldName, flags);
            if (prop != null && prop.CanRead) return Convert<FieldType>(Invoke(() => prop.GetValue(null)));
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in class " + mType.FullName);
        }

        public void Dispose() { }

        object CallMethod(string methodName, bool isStatic, object[] args)
        {
            if (!isStatic && mInstance == null)
                throw new AndroidJavaException("java.lang.NullPointerException: instance method '" + methodName + "' called without an object");
            args = Unwrap(args ?? new object[0]);
            var flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            var method = mType.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters(), args));
            if (method == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "") + "method with name='" + methodName
                    + "' and " + args.Length + " argument(s) in class " + mType.FullName);
            return Invoke(() => method.Invoke(isStatic ? null : mInstance, args));
        }

        static object Invoke(Func<object> call)
        {
            try { return call(); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                var inner = e.InnerException;
                throw new AndroidJavaException(inner.GetType().FullName + ": " + inner.Message, inner);
            }
        }

        internal static Type FindClass(string className)
        {
            string name = className.Replace('/', '.').Replace('$', '+');
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var type = asm.GetType(name, false);
                    if (type != null) return type;
                }
                // Not found: load the assemblies the program references (the game's may not be loaded yet), then look again.
                var entry = Assembly.GetEntryAssembly();
                if (pass == 0 && entry != null)
                    foreach (var reference in entry.GetReferencedAssemblies())
                        try { Assembly.Load(reference); } catch (Exception) { }
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        static object[] Unwrap(object[] args) =>
            args.Select(a => a is AndroidJavaClass c ? c.mType : a is AndroidJavaObject o ? o.mInstance : a).ToArray();

        static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length) return false;
            for (int i = 0; i < args.Length; i++)
            {
                var p = parameters[i].ParameterType;
                if (args[i] == null) { if (p.IsValueType && Nullable.GetUnderlyingType(p) == null) return false; }
                else if (!p.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return value == null ? default : (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value.GetType(), value));
            if (value == null) return default;
            if (value is T t) return t;
            return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A Java class, for its static methods and fields.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }
}
