/*
 * Wraps players and bullets around a map edge: an object entering the trigger has its x or z
 * coordinate negated and scaled, so it lands at the mirrored spot on the opposite side. The
 * JustTelaported marker added afterwards stops this check from moving it again for about 0.1
 * seconds. xflip picks the axis, flipPlayer adds a half turn about y, and outside picks whether
 * the landing point sits a little beyond or a little inside the exact mirror.
 */
using UnityEngine;

public class Simple_Telaporter : MonoBehaviour
{
    public bool xflip;
    public bool flipPlayer;
    public bool outside=true;
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if(outside==true)
        {
            // && binds tighter than ||, so this passes a Player or a Bullet that has no
            // JustTelaported component.
            if (other.tag == "Player" && other.GetComponent<JustTelaported>() == null || other.tag == "Bullet" && other.GetComponent<JustTelaported>() == null) 
            {
                if(xflip==true)
                {
                    // Mirrors x and pushes it 0.8% further out, so x = 10 becomes -10.08.
                    other.transform.position = new Vector3(other.transform.position.x * -1f*1.008f, other.transform.position.y, other.transform.position.z);
                    if(flipPlayer==true)
                    {
                        other.transform.Rotate(new Vector3(0, 180, 0));
                    }
                }
                else
                {
                    // The same mirroring applied to z, so z = -5 becomes 5.04.
                    other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z * -1f*1.008f);
                    if (flipPlayer == true)
                    {
                        other.transform.Rotate(new Vector3(0, 180, 0));
                    }
                }
                // Marks the object so the check above skips it until the marker removes itself.
                other.gameObject.AddComponent<JustTelaported>();
            }
        }
        else if(outside==false)
        {
            if (other.tag == "Player" && other.GetComponent<JustTelaported>() == null || other.tag == "Bullet" && other.GetComponent<JustTelaported>() == null)
            {
                if (xflip == true)
                {
                    // Mirrors x and pulls it 0.8% inward, so x = 10 becomes -9.92.
                    other.transform.position = new Vector3(other.transform.position.x * -1f * 0.992f, other.transform.position.y, other.transform.position.z);
                    if (flipPlayer == true)
                    {
                        other.transform.Rotate(new Vector3(0, 180, 0));
                    }
                }
                else
                {
                    // The inward version for z, so z = -5 becomes 4.96.
                    other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z * -1f * 0.992f);
                    if (flipPlayer == true)
                    {
                        other.transform.Rotate(new Vector3(0, 180, 0));
                    }
                }
                other.gameObject.AddComponent<JustTelaported>();
            }
        }
    }
}
