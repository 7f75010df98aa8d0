/*
 * Polls a Health component and destroys this object once hasdied is set. When dogKiller is true,
 * it first clears aliveDog on the GR-tagged Game_Rules and, if a clip is assigned, plays it at
 * half volume.
 */
using UnityEngine;

public class T_Gate : MonoBehaviour
{
    public Health hl;
    public bool dogKiller;
    public AudioClip screem;
    public AudioSource source;
    void Start()
    {
        
    }
    
    void Update()
    {
        if(hl.hasdied==true)
        {
            if(dogKiller==true)
            {
                GameObject.FindWithTag("GR").GetComponent<Game_Rules>().aliveDog = false;
                if (screem != null)
                {
                    source.PlayOneShot(screem, 0.5f);
                }
            }
            Destroy(this.gameObject);
        }
    }
}
