using UnityEngine;

public class Turret_Recoil : MonoBehaviour
{
    public Transform startingpoint;
    public float recoilSpeed;

    private void Awake()
    {
        
    }

    /// <summary>
    /// Pulls the turret back to startingpoint by at most recoilSpeed units per second, so a kick
    /// applied elsewhere eases out over several frames.
    /// </summary>
    void Update() //move the turret back to its starting point after recoil
    {
        float step = recoilSpeed * Time.deltaTime;
        gameObject.transform.position = Vector3.MoveTowards(transform.position, startingpoint.position, step);
    }
}
