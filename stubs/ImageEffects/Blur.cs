// Stand-in for the Standard Assets image effect Blur: holds its values, renders nothing.
using UnityEngine;

public class Blur : MonoBehaviour
{
    public int iterations = 3;
    public float blurSpread = 0.6f;
}
