using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    public float rotateSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Degrees per second about the local up axis; 90 gives a quarter turn each second.
        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
    }
}
