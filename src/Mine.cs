/*
 * A mine fires when an Enemy-tagged collider enters its trigger. It shows a tesla effect, hides
 * its model, sends Death to every collider on the maggot layer within the blast radius, plays a
 * snap sound, then destroys itself half a second later.
 */
using UnityEngine;

public class Mine : MonoBehaviour
{
    public LayerMask maggotLayer;

    public float blastRadius = 3.0f;

    public AudioSource snapSound;
    public GameObject teslaEffect;
    public GameObject model;

    private bool exploded;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Explode()
    {
        // The flag makes repeat triggers during that half second do nothing, so Death is sent only
        // once per mine.
        if (exploded) return;
        exploded = true;

        teslaEffect.SetActive(true);
        model.SetActive(false);

        Collider[] hitMaggots = Physics.OverlapSphere(transform.position, blastRadius, maggotLayer);

        foreach (Collider col in hitMaggots)
        {
            col.SendMessage("Death");
        }
        snapSound.Play();
        Destroy(gameObject, 0.5f);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Explode();
        }
    }
}
