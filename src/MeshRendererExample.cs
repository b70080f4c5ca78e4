/*
 * Swings this object back and forth about the Y axis at 50 degrees per second.
 */
using UnityEngine;

public class MeshRendererExample : MonoBehaviour
{
    private float dir = 1f;
    private void Update()
    {
        transform.Rotate(new Vector3(0,dir,0) * ( 50f * Time.deltaTime));
        // rotation.y is the quaternion component, not an angle. For a pure Y turn it equals
        // sin(angle/2), so the swing reverses near 106 and 35 degrees.
        if (transform.rotation.y > 0.8)
            dir = -1f;
        if (transform.rotation.y < 0.3)
            dir = 1f;
    }
}
