// Stand-in for the Android device's Java bridge: a call prints the class, method and arguments,
// so the UnityExtras toast shows as a printed line.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) =>
            Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public void Dispose() { }
    }
}
