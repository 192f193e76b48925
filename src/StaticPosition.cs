/*
 * Component whose Start and Update are empty, so it changes nothing on its object.
 */
using UnityEngine;

public class StaticPosition : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
