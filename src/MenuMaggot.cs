/*
 * Sends a menu maggot walking along the navigation mesh toward a point ahead of it. It removes
 * itself when it enters a trigger whose object is named Die.
 */
using UnityEngine;
using UnityEngine.AI;

public class MenuMaggot : MonoBehaviour {

    public NavMeshAgent agent;

    // Use this for initialization
    void Start () {

        Transform die = GameObject.Find("Die").transform;

        agent = GetComponent<NavMeshAgent>();
        // The target is fixed at 30 units along the spawn facing and is never changed afterwards.
        agent.destination = transform.position + transform.forward*30;

    }

    // Update is called once per frame
    void Update () {

    }

    public void OnTriggerEnter (Collider other)
    {
        if(other.name == "Die")
        {
            Destroy(gameObject);
        }
    }

}
