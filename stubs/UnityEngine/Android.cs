// Stand-in for Unity's Android Java bridge (Unity engine): there is no Java VM here, so creating a
// Java class or object throws, as it does off Android.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject: no Java VM on this platform (" + className + ")");
        }

        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException(methodName); }
        public void Call(string methodName, params object[] args) { throw new NotSupportedException(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException(methodName); }
        public void CallStatic(string methodName, params object[] args) { throw new NotSupportedException(methodName); }
        public T Get<T>(string fieldName) { throw new NotSupportedException(fieldName); }
        public T GetStatic<T>(string fieldName) { throw new NotSupportedException(fieldName); }
        public IntPtr GetRawObject() { throw new NotSupportedException(); }
        /// <summary>
        /// Empty here, since the constructor always throws and no instance can exist; in Unity,
        /// Dispose frees the object's Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNIHelper
    {
        public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array) { throw new NotSupportedException(); }
    }
}
