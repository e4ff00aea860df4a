/*
 * An empty component: it declares only a parameterless constructor.
 */
using UnityEngine;

public class CheckEnv : MonoBehaviour
{
    public CheckEnv()
    {
    }
}
