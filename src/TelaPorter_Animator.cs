/*
 * Flipbook animation: every frameRate seconds the renderer's material moves to the next entry of
 * mats, cycling through indices 0 to 7.
 */
using UnityEngine;

public class TelaPorter_Animator : MonoBehaviour
{
    public float frameRate;
    public float nextChange;
    MeshRenderer mr;
    public Material[] mats;
    public int currentmat=0;
   void Awake()
    {
        mr = GetComponent<MeshRenderer>();
    }
	
	void Update()
    {
        if (nextChange < Time.time)
        {
            // After index 7 the index returns to 0, so mats needs eight entries; since currentmat
            // starts at 0, the first change shows mats[1].
            if(currentmat==7)
            {
                currentmat = 0;
                mr.material = mats[currentmat];
            }
            else
            {
                currentmat++;
                mr.material = mats[currentmat];
            }
            
            // Timed from this change, so frameRate 0.1 allows about ten changes a second.
            nextChange = Time.time + frameRate;
        }
	}
}
