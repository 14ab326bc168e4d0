/*
 * Each time the object is enabled, adds a random 0–360 degree turn around each flagged axis, so
 * reused effects face new directions.
 */
using UnityEngine;

public class randomParticleRotation : MonoBehaviour
{
    public bool x, y, z;
	void OnEnable ()
    {
		if(x)
        {
            transform.localEulerAngles += new Vector3(Random.value * 360, 0, 0);
        }
        if(y)
        {
            transform.localEulerAngles += new Vector3(0, Random.value * 360, 0);
        }
        if(z)
        {
            transform.localEulerAngles += new Vector3(0, 0, Random.value * 360);
        }
    }
}
