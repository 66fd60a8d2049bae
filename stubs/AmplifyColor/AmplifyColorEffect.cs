// Stand-in for Amplify Color's AmplifyColorEffect camera effect: holds its values, renders nothing.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public float BlendAmount = 0f;
    public Texture LutTexture;
}
