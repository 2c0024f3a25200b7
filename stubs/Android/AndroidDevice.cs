// Stand-in for the Android device and its Java side (the device is not rebuilt): its settings and
// state, which the host or a test sets, and the Java classes it holds.
using System;
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public static class AndroidDevice
    {
        /// <summary>
        /// Whether this device needs the Android 8 crash fix.
        /// </summary>
        public static bool needsOCrashFix;

        /// <summary>
        /// How the user answers a permission request: Granted when allowed, Denied when refused
        /// for good, ShouldAsk when refused for now.
        /// </summary>
        public static AndroidRuntimePermissions.Permission userAnswer = AndroidRuntimePermissions.Permission.Granted;

        /// <summary>
        /// Each permission's state; ShouldAsk until asked.
        /// </summary>
        public static readonly Dictionary<string, AndroidRuntimePermissions.Permission> permissions =
            new Dictionary<string, AndroidRuntimePermissions.Permission>();

        public static int settingsOpened;

        /// <summary>
        /// The Java classes on this device, each by its C# stand-in.
        /// </summary>
        public static readonly Dictionary<string, Type> javaClasses = new Dictionary<string, Type>
        {
            { "com.fuckunity.FixAndroidOCrash", typeof(FixAndroidOCrash) }
        };

        class FixAndroidOCrash
        {
            public static bool TryFix(bool apply)
            {
                return needsOCrashFix;
            }
        }
    }
}

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Sends each call to the C# stand-in of its Java class.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        internal Type javaClass;
        internal object instance;

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, instance, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)javaClass.GetField(fieldName).GetValue(null);
        }

        object Invoke(string methodName, object target, object[] args)
        {
            var method = javaClass.GetMethod(methodName);
            if (method == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            return method.Invoke(target, args);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            if (!Android.AndroidDevice.javaClasses.TryGetValue(className, out javaClass))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
    }
}
