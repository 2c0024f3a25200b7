/*
 * What a tutorial prompt points at: an object, a position and a local-space flag.
 */
using UnityEngine;

public struct PromptTarget {
    public GameObject target;
    public Vector3 position;
    public bool useLocal;
}
