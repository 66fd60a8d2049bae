/*
 * Names a collider's surface material for bullet impacts when its tag names none.
 */
using UnityEngine;

public class BulletEffect : MonoBehaviour
{
    public MaterialTypes type;

}
