// Stand-in for UnityEngine.Assertions (Unity engine): the scripts only import the namespace; none of Assert's checks is called.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
