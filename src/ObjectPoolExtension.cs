/*
 * Lets a GameObject send itself back to ObjectPool through an extension call.
 */
using UnityEngine;

namespace ObjectPoolExtension
{
    public static class ObjectPoolExtension
    {
        public static void Recycle(this GameObject obj)
        {
            ObjectPool.Recycle(obj);
        }
    }
}
