using UnityEngine;
using UnityEngine.Experimental.Rendering;
/// <summary>
/// Shows a camera only the lights on its own layer, 19 to 22 for values 1 to 4.
/// </summary>
public class NoSeeLights : MonoBehaviour
{
    public int whatlightdosee;
    // The tagged lights found before this camera renders, so OnPostRender can turn them back on.
    GameObject[] lights = new GameObject[0];
	void Start()
    {
		
	}
	
	void Update()
    {
        
	}

    /// <summary>
    /// Turns off the other tagged lights just before this camera renders.
    /// </summary>
    void OnPreRender()
    {
        lights = GameObject.FindGameObjectsWithTag("Light");
        foreach (GameObject g in lights)
        {
            // With whatlightdosee outside 1 to 4, every light stays on.
            if (whatlightdosee == 1 && g.layer != 19)
            {
                g.SetActive(false);
            }
            if (whatlightdosee == 2 && g.layer != 20)
            {
                g.SetActive(false);
            }
            if (whatlightdosee == 3 && g.layer != 21)
            {
                g.SetActive(false);
            }
            if (whatlightdosee == 4 && g.layer != 22)
            {
                g.SetActive(false);
            }
        }
    }
    private void OnEnable()
    {
        // OnPreRender and OnPostRender are not called under a scriptable render pipeline, so this
        // hooks the pipeline frame event instead.
        RenderPipeline.beginFrameRendering += RenderPipeline_beginFrameRendering;
    }

    private void OnDisable()
    {
        RenderPipeline.beginFrameRendering -= RenderPipeline_beginFrameRendering;
    }

    void RenderPipeline_beginFrameRendering(Camera[] obj)
    {
        OnPostRender();
    }

    /// <summary>
    /// Turns every tagged light back on so the next camera starts from a full set.
    /// </summary>
    void OnPostRender()
    {
        // FindGameObjectsWithTag only returns active objects, so the lights found in OnPreRender are
        // used rather than a new search.
        foreach (GameObject g in lights)
        {
                g.SetActive(true);   
        }
        Debug.Log("HI");
    }
}
