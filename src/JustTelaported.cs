/*
 * Short-lived marker that removes itself about 0.1 seconds after Awake; Simple_Telaporter skips
 * objects carrying it.
 */
using UnityEngine;

public class JustTelaported : MonoBehaviour
{
    float expiryTime = 0.1f;
    private void Awake()
    {
        expiryTime += Time.time;
    }
    void Update()
    {
        if(expiryTime<Time.time)
        {
            Destroy(this.gameObject.GetComponent<JustTelaported>());
        }
    }
}
