/*
 * Declares an empty component marked to run in edit mode; it has no members or behaviour of its
 * own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShaderBatching : MonoBehaviour {}
