/*
 * Destroys its object once timeToDie seconds, counted from Awake, have passed.
 */
using UnityEngine;

public class BulletAudio : MonoBehaviour
{
    public float timeToDie;
    public AudioSource aso;

    private void Awake()
    {
        timeToDie += Time.time;
    }

    private void Update()
    {
        if(timeToDie < Time.time)
        {
            Destroy(gameObject);
        }
    }
}
