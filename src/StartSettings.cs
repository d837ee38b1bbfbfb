using UnityEngine;

public class StartSettings : MonoBehaviour
{
    public GameObject[] startBackdrop;

    // Start is called before the first frame update
    void Start()
    {
        // Time stays frozen until StartWith is called; deltaTime reads zero meanwhile.
        Time.timeScale = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartWith(int startType)
    {
        int step = 0;
        foreach (GameObject backdrop in startBackdrop)
        {
            // startType indexes startBackdrop; an out-of-range value hides every backdrop.
            if (step == startType)
            {
                backdrop.SetActive(true);
            }
            else
            {
                backdrop.SetActive(false);
            }
            step++;
        }

        gameObject.SetActive(false);
        Time.timeScale = 1.0f;
    }
}
