using UnityEngine;

/// <summary>
/// Sits on each obstacle prefab; roter is the part that StageCreater turns.
/// </summary>
public class LightMareState : MonoBehaviour
{
    public GameObject roter;
}
