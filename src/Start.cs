/*
 * GOtoCan2 hides canvas1 and can1 and shows canvas2 and can2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Start : MonoBehaviour
{
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject can1;
    public GameObject can2;
   public void GOtoCan2()
    {
        canvas1.SetActive(false);
        canvas2.SetActive(true);
        can1.SetActive(false);
        can2.SetActive(true);


    }
}
