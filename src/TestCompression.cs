using UnityEngine;


/// <summary>
/// Empty component; Start and Update do nothing.
/// </summary>
public class TestCompression : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
