// Stand-in for the Standard Assets image effect BlurEffect: holds its values, renders nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
    public int iterations = 3;
    public float blurSpread = 0.6f;
}
