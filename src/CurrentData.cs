/*
 * Holds the collectable state, fills it from Saver.Load in Awake, and hands itself to Saver.Save
 * whenever Save is called.
 */
using UnityEngine;

public class CurrentData : MonoBehaviour
{
    public bool[] collectedEggs;
    public int eggs;

    public int dillans;

    public bool load1;

    public bool dogDied;

    void Awake()
    {
        load();
    }

    public void Save()
    {
        Saver.Save(this);
    }

    private void OnValidate()
    {
        if (load1)
        {
            load1 = false;
            // Ticking load1 in the Inspector runs Save once and clears the box again.
            Save();
        }
    }


    public void load()
    {
        Collectables d = Saver.Load();

        // A null result leaves the Inspector values in place; collectedEggs needs at least five
        // entries.
        if (d != null)
        {
            eggs = d.eggs;

            dillans = d.dillans;

            collectedEggs[0] = d.eg1;
            collectedEggs[1] = d.eg2;
            collectedEggs[2] = d.eg3;
            collectedEggs[3] = d.eg4;
            collectedEggs[4] = d.eg5;

            dogDied = d.hasDied;
        }

    }

}
