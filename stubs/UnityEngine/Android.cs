// Stand-in for the Unity engine: the Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI).
// A Java class "a.b.C" is the loaded C# type whose full name is "a.b.C"; static calls go to its public
// methods and fields by reflection.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        /// <summary>Binds the calling thread to the Java VM; 0 means success.</summary>
        public static int AttachCurrentThread() => 0;
    }

    /// <summary>A Java object: here an object of a Java-class stand-in, unwrapped when passed to a call.</summary>
    public class AndroidJavaObject
    {
        internal readonly object mInstance;

        internal AndroidJavaObject(object instance) { mInstance = instance; }
    }

    /// <summary>A Java class, for its static methods and fields. A missing class or method throws, as in Java.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type mType;

        public AndroidJavaClass(string className) : base(null)
        {
            mType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            var method = mType.GetMethod(methodName) ?? throw new Exception("java.lang.NoSuchMethodError: " + mType.FullName + "." + methodName);
            return (ReturnType)method.Invoke(null, args.Select(a => a is AndroidJavaObject o ? o.mInstance : a).ToArray());
        }

        /// <summary>A static field holding an object (the game reads currentActivity), wrapped in an AndroidJavaObject.</summary>
        public FieldType GetStatic<FieldType>(string fieldName) =>
            (FieldType)(object)new AndroidJavaObject(mType.GetField(fieldName).GetValue(null));
    }
}
