/*
 * A bomb pickup that recharges over time. timer grows by rateOfGeneration per second and drives
 * every timerImage fill, and the mesh shows once timer reaches 1. A Player or Enemy touching it
 * then gets bombs added and restarts the charge.
 */
using UnityEngine;
using UnityEngine.UI;

public class Extra_Bombs : MonoBehaviour
{

    [Range(0f, 1f)]
    public float timer;
    public int bombs;

    public float rateOfGeneration;

    public Image[] timerImage;

    MeshRenderer mr;

    void Awake()
    {
        mr = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {


        timer += rateOfGeneration * Time.deltaTime;

        foreach (Image i in timerImage)
        {
            i.fillAmount = timer;
        }

        if (timer >= 1)
        {

            mr.enabled = true;

        

        }
        else if (timer != 1)
        {

            mr.enabled = false;

        }


    }

    void OnTriggerEnter(Collider other)
    {

        // The && parts bind before ||, so either tag needs a full timer; the touching object must
        // carry a player component.
        if (other.tag == "Player" && timer >= 1 || other.tag == "Enemy" && timer >= 1)
        {

            other.GetComponent<player>().AddBombs(bombs);

            // With rateOfGeneration 0.2, the pickup is ready again 5 seconds after this reset.
            timer = 0f;

        }

    }

}
