/*
 * Stacks the first two child backgrounds upward in turn. Once the camera rises past the current
 * one, the other is placed backgroundSize above it.
 */
using UnityEngine;

public class RepectBackGround : MonoBehaviour
{
    public float backgroundSize;
    private Transform cameraTransform;

    public Transform[] layers;

    private int BgOne;
    private int BgTwo;

    private void Start()
    {
        cameraTransform = Camera.main.transform;
        layers = new Transform[transform.childCount];
        for(int i = 0 ; i < transform.childCount ; i++)
        {
            layers[i] = transform.GetChild(i);
        }
        BgOne = 0;
        BgTwo = 1;
    }
    void Update()
    {
        if(cameraTransform.position.y > layers[BgOne].position.y)
        {
            scrollUp();
        }
    }
    void scrollUp()
    {
        // Multiplying Vector3.up by a height also sets x and z to 0. The decrement then wraps back
        // to 1, so the indices alternate between 0/1 and 1/0.
        layers[BgTwo].position = Vector3.up * (layers[BgOne].position.y + backgroundSize);

        BgOne = BgTwo;
        BgTwo--;
        if(BgTwo < 0)
        {
            BgTwo = 1;
        }
    }
}
