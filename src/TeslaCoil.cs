/*
 * A tesla coil kills Enemy-tagged colliders that enter its trigger, one at a time, and shows a
 * lightning bolt after each kill. Every half second its trigger sphere swaps between a tiny and a
 * full radius, so enemies already inside are entered again when it grows. Once its zap count runs
 * out it shows smoke and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeslaCoil : MonoBehaviour
{
    public GameObject bolt;

    public GameObject lightningEnd;

    public AudioSource zapSound;

    public int zaps = 10;

    public float duration = 0.5f;

    public SphereCollider teslaCollider;

    private float colliderRadius;

    private bool isMax;

    public GameObject smoke;
    public GameObject particles;

    private bool zapRunning;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the inspector radius so ToggleCollider can restore it after shrinking.
        colliderRadius = teslaCollider.radius;

        InvokeRepeating("ToggleCollider", 0.5f, 0.5f);        
    }

    public void ToggleCollider()
    {
        // isMax starts false, so the call at 0.5 s sets the full radius, the one at 1.0 s sets
        // 0.01, and the pattern repeats.
        if(isMax)
            teslaCollider.radius = 0.01f;
        else
            teslaCollider.radius = colliderRadius;

        isMax = !isMax;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator ZapLight ()
    {
        zapRunning = true;
        bolt.SetActive(true);
        yield return new WaitForSeconds(duration);
        bolt.SetActive(false);
        
        // Moves the bolt end back to the coil once the bolt is hidden.
        lightningEnd.transform.position = transform.position;
        zapRunning = false;
    }

    public void Zap(Collider enemy)
    {
        // While a bolt is showing, other enemies are ignored and use up no zap. A zero count
        // blocks zaps during the five seconds before removal.
        if (zapRunning || zaps == 0) return;

        zapSound.Play();
        lightningEnd.transform.position = enemy.transform.position;
        enemy.SendMessage("Death");
        StartCoroutine(ZapLight());

        zaps--;

        if (zaps == 0)
        {
            smoke.SetActive(true);
            particles.SetActive(false);
            Destroy(gameObject, 5f);
        }
    }

    public void OnTriggerEnter (Collider other)
    {
        if(other.CompareTag("Enemy"))
        {
            Zap(other);
        }
    }
}
