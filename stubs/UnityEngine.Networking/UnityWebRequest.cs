// Stand-in for UnityEngine.Networking (Unity engine): the scripts only import the namespace; nothing of UnityWebRequest is called.
namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}
