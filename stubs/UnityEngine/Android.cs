// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass). There is no phone: the objects stand
// for the device's activity, and every method called on one is reported to the host, which prints it.
using System;

namespace UnityEngine
{
    /// <summary>A Java object on the device; calling a method on it reports the call to the host.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject()
        {
        }

        /// <summary>Calls a Java method returning nothing: the host receives the name and the arguments.</summary>
        public void Call(string methodName, params object[] args)
        {
            Host.ReportAndroidCall(methodName, args ?? new object[0]);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A Java class; its static "currentActivity" field is the device's activity.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        internal string className { get; private set; }

        /// <summary>A static field of the class: "currentActivity" gives the activity (a new AndroidJavaObject).</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(FieldType).IsAssignableFrom(typeof(AndroidJavaObject)))
                return (FieldType)(object)new AndroidJavaObject();
            throw new InvalidOperationException("AndroidJavaClass " + className + ": no static field " + fieldName + " of type " + typeof(FieldType).Name);
        }
    }
}
