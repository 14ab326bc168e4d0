/*
 * Rotates the object by the set Euler steps about 60 times a second. clickOff stops the rotation,
 * and clickOn restarts it without stacking a second repeat.
 */
using UnityEngine;

public class rotation : MonoBehaviour
{
    public float xRotation, yRotation, zRotation;
    private void Start()
    {
        InvokeRepeating("rotate", 0, 0.0167f);
    }
    private void OnDisable()
    {
        CancelInvoke();
    }

    public void clickOn()
    {
        CancelInvoke();
        InvokeRepeating("rotate", 0, 0.0167f);
    }
    public void clickOff()
    {
        CancelInvoke();
    }

    private void rotate()
    {
        transform.localEulerAngles += new Vector3(xRotation, yRotation, zRotation);
    }

}
