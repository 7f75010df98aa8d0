/*
 * A world-space icon aimed at one camera. UpdateTheDisplay stores the camera and moves the icon to
 * a per-team layer, and Update keeps the image turned toward that camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowDisplay : MonoBehaviour
{
    public int team;
    public Image dis;
    public Transform cam;

    public void UpdateTheDisplay(Transform tran, int t)
    {
        team = t;
        cam = tran;
        // Teams 1 to 4 map to layers 19 to 22; any other team keeps the current layers.
        if(team == 1)
        {
            dis.gameObject.layer = 19;
            gameObject.layer = 19;
        }

        else if (team == 2)
        {
            dis.gameObject.layer = 20;
            gameObject.layer = 20;
        }
        else if(team == 3)
        {
            dis.gameObject.layer = 21;
            gameObject.layer = 21;
        }
        else if(team == 4)
        {
            dis.gameObject.layer = 22;
            gameObject.layer = 22;
        }
    }

    void Update()
    {
        dis.transform.LookAt(cam);
    }
}
