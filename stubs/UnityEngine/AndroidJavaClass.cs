// Plain stand-in for Unity's bridge to Android's Java classes: there is no Java here, so a static call is printed.
namespace UnityEngine
{
    public class AndroidJavaClass
    {
        string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Host.Print("java call: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}
