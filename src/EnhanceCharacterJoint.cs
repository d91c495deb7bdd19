/*
 * Stores showArcs and size settings on an object that requires a CharacterJoint.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterJoint))]
public class EnhanceCharacterJoint : MonoBehaviour {
    public bool showArcs = true;
    public float size = 1f;
}
