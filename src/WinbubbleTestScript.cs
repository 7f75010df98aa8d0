/*
 * Shows four counts as stacked segments of filled images. Each fillAmount is its own share of the
 * total plus the fill of the image before it, in the order B, R, G, Y. Update recomputes this
 * every frame, and OnValidate does the same in the editor when values change.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinbubbleTestScript : MonoBehaviour
{
    public RectTransform RB;
    public RectTransform RR;
    public RectTransform RG;
    public RectTransform RY;
    public Image IMB;
    public Image IMR;
    public Image IMG;
    public Image IMY;
    public int IB;
    public int IR;
    public int IG;
    public int IY;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The sum is a float so the divisions below are not integer divisions; IB 1, IR 1, IG 2
        // and IY 0 give fills of 0.25, 0.5, 1 and 1.
        float total = IB + IR + IG + IY;

        IMB.fillAmount = IB / total;
        IMR.fillAmount= IR / total + IMB.fillAmount;
        IMG.fillAmount = IG / total + IMR.fillAmount;
        IMY.fillAmount = IY / total + IMG.fillAmount;
    }
    private void OnValidate()
    {
        // Until all four images are assigned there is nothing to fill.
        if (IMB == null || IMR == null || IMG == null || IMY == null)
        {
            return;
        }
        float total = IB + IR + IG + IY;

        IMB.fillAmount = IB / total;
        IMR.fillAmount = IR / total + IMB.fillAmount;
        IMG.fillAmount = IG / total + IMR.fillAmount;
        IMY.fillAmount = IY / total + IMG.fillAmount;
    }
}
