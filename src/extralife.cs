using UnityEngine;

/// <summary>
/// Has no behaviour of its own. Presumably it is a marker type that other code looks up.
/// </summary>
[System.Serializable]
public class extralife : MonoBehaviour
{
}
