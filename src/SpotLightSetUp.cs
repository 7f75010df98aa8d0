/*
 * Attaches this light to one player and hides it while that player's pillarButton is set. Start
 * reparents the light under the GameMaster player entry chosen by the player index and caches that
 * entry's Player component. Update copies pillarButton onto the light each frame and destroys the
 * light once that Player is gone or was never found.
 */
using UnityEngine;

public class SpotLightSetUp : MonoBehaviour
{
    public Vector3 pos;
    public int player;
    private Player pl;
    private Light l;
    
    public void Start()
    {
        l = GetComponent<Light>();
        if (GameObject.FindWithTag("GM") != null)
        {
            // player is used directly as an index into GameMaster.player.
            transform.parent = GameObject.FindWithTag("GM").GetComponent<GameMaster>().player[player].transform;
            pl = transform.parent.GetComponent<Player>();

        }
    }
    void Update()
    {
        if (pl != null)
        {
            if (pl.pillarButton == true)
            {
                l.enabled = false;
            }
            else
            {
                l.enabled = true;
            }
        }
        else if (pl == null)
        {
            Destroy(this.gameObject);
        }
    }
}
