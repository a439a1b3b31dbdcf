/*
 * Carries only the public firing flag, which the host prints after each frame.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    public bool firing;
}
