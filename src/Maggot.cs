using UnityEngine;

public class Maggot : MonoBehaviour
{
    public GameObject splatMark;

    // Mine and TeslaCoil kill a pest with SendMessage("Death"); it leaves a splat mark.
    public void Death()
    {
        Instantiate(splatMark).transform.position = transform.position;
        Destroy(gameObject);
    }
}
