/*
 * Fills bg with pl's health over the health it had in Awake, so 25 of 100 gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player2_HealthDisplay : MonoBehaviour
{

    public Image bg;

    public Enemy_Health pl;

    float maxhealth;

    private void Awake()
    {
        maxhealth = pl.health;
    }

    // Update is called once per frame
    void Update()
    {
        bg.fillAmount = pl.health/maxhealth;

    }
}
