/*
 * A serializable snapshot of a CurrentData's counts and flags. The constructor copies the first
 * five collectedEggs entries into eg1 to eg5, and CurrentData.load copies them back.
 */
using UnityEngine;

[System.Serializable]
public class Collectables
{
    public int eggs, dillans;

    public bool eg1, eg2, eg3, eg4, eg5;

    public bool hasDied;

    public Collectables(CurrentData colas)
    {
        eggs = colas.eggs;

        dillans = colas.dillans;

        eg1 = colas.collectedEggs[0];
        eg2 = colas.collectedEggs[1];
        eg3 = colas.collectedEggs[2];
        eg4 = colas.collectedEggs[3];
        eg5 = colas.collectedEggs[4];

        hasDied = colas.dogDied;
    }


}
