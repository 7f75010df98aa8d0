/*
 * Start calls A, and A and B each call the other in turn.
 */
using UnityEngine;

public class DeathTOAll : MonoBehaviour
{
    void Start()
    {
        A();
    }


    void Update()
    {

    }

    public void A()
    {
        B();
    }

    public void B()
    {
        A();
    }
}
