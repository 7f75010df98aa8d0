/*
 * Holds the player materials, four per player plus a charged one, as inspector fields. Awake keeps
 * the object alive across scene loads, so these materials stay reachable in later scenes.
 */
using UnityEngine;

public class Material_DataBase : MonoBehaviour
{
    public Material p1;
    public Material p1A;
    public Material p1B;
    public Material p1T;
    public Material p2;
    public Material p2A;
    public Material p2B;
    public Material p2T;
    public Material p3;
    public Material p3A;
    public Material p3B;
    public Material p3T;
    public Material p4;
    public Material p4A;
    public Material p4B;
    public Material p4T;
    public Material chargedMaterial;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
