// Stand-in for Unity's asset types (Unity engine): plain holders of their values.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Sprite : Object { }
}
