using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Sends the agent toward tm every frame so the path keeps following a moving target.
/// </summary>
public class Nav_Test : MonoBehaviour
{

    public NavMeshAgent nma;

    public Transform tm;


    // Start is called before the first frame update
    void Start()
    {

        
    }

    // Update is called once per frame
    void Update()
    {
        // Throws if nma or tm is not assigned.
        nma.SetDestination(tm.position);

    }


}
