using UnityEngine;

public class SplatMark : MonoBehaviour
{
    public static int splatMarkTotal = 0;

    public float fadeSpeed = 0.01f;
    public float maxSplatMarks = 300;

    // Start is called before the first frame update
    void Start()
    {
        // Counted even when destroyed at once, since OnDestroy always balances it.
        splatMarkTotal++;

        // Past the cap, new marks vanish immediately while older ones keep fading.
        if(splatMarkTotal > maxSplatMarks)
            Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        Renderer r = GetComponent<Renderer>();
        // Reading material gives each mark its own copy, so marks fade independently.
        Color c = r.material.color;
        // At 0.01 per second from full alpha, removal comes after about 99 seconds.
        c.a -= fadeSpeed * Time.deltaTime;

        if (c.a < 0.01)
            Destroy(gameObject);

        r.material.color = c;
    }

    void OnDestroy()
    {
        splatMarkTotal--;
    }
}
