/*
 * Runs each decorative script on its own prop for one simulated second and checks where each one
 * ends. Prop creates an inactive, untagged object with a fresh material and records it in props.
 * All props are then activated together. The props list keeps creation order, so the first three
 * calls are read back by index.
 */
using UnityEngine;
using Xunit;

public class SceneryTests
{
    readonly System.Collections.Generic.List<GameObject> props = new System.Collections.Generic.List<GameObject>();

    T Prop<T>(string name, Vector3 at) where T : Component
    {
        GameObject prop = Arena.SceneObject(name, "Untagged");
        props.Add(prop);
        prop.transform.position = at;
        prop.AddComponent<MeshRenderer>().material = new Material();
        return prop.AddComponent<T>();
    }

    [Fact]
    public void Scenery_turns_moves_recolours_scrolls_animates_and_hides_as_set()
    {
        Frames.Quiet();
        Host.Reset("Scenery");
        // A fixed seed makes the random rotator, mover and colourer repeatable between runs.
        Random.InitState(7);
        Prop<Rotator>("Rotator", Vector3.zero).RateOfRotate = 90f;
        Prop<PowerUp_Rotator>("PowerUp", Vector3.zero).rotatorSpeed = 45f;
        Prop<SunRotator>("Sun", Vector3.zero).rotationSpeed = new Vector3(1, 0, 0);
        RandomRotator spinner = Prop<RandomRotator>("Spinner", Vector3.zero);
        // Parented before activation and asserted parentless afterward, so the script detaches the
        // object when it starts.
        spinner.transform.parent = new GameObject("Holder").transform;
        RandomMover jitter = Prop<RandomMover>("Jitter", new Vector3(5, 5, 5));
        RandomColorer colours = Prop<RandomColorer>("Colours", Vector3.zero);
        LookAt looker = Prop<LookAt>("Looker", Vector3.zero);
        looker.lookAt = new GameObject("Sight").transform;
        // From the origin, a target at (-3, 0, 3) lies at -45 degrees of yaw, which eulerAngles
        // reports as 315.
        looker.lookAt.position = new Vector3(-3, 0, 3);
        Dummy_Mover walker = Prop<Dummy_Mover>("Walker", Vector3.zero);
        walker.speed = 4f;
        // The waypoints start as children at z=±2 and are detached on activation. At speed 4 the
        // walker reaches z=2 in 0.5 s, then turns toward T2 (yaw 180) and is back near z=0 after
        // one second.
        walker.t1 = Arena.Part(walker.gameObject, "T1", new Vector3(0, 0, 2)).transform;
        walker.t2 = Arena.Part(walker.gameObject, "T2", new Vector3(0, 0, -2)).transform;
        // Starting at x=1 and recoiling toward Rest at the origin, the cannon is expected at x≈0
        // after one second.
        Turret_Recoil recoil = Prop<Turret_Recoil>("Cannon", new Vector3(1, 0, 0));
        recoil.recoilSpeed = 1f;
        recoil.startingpoint = new GameObject("Rest").transform;
        MaterialOFFSET_Mover scroller = Prop<MaterialOFFSET_Mover>("Scroller", Vector3.zero);
        // A speed of 2 over one second gives the asserted texture offset of 2 on _DetailAlbedoMap.
        scroller.TrackMovingSpeed = 2f;
        TelaPorter_Animator animator = Prop<TelaPorter_Animator>("Portal", Vector3.zero);
        // About ten 0.095 s steps in one second, wrapped over eight materials, matches the
        // asserted current index of 2.
        animator.frameRate = 0.095f;
        animator.mats = new Material[8];
        for (int i = 0; i < 8; i++)
        {
            animator.mats[i] = new Material();
        }
        Testing hider = Prop<Testing>("Hider", Vector3.zero);
        props.ForEach(p => p.SetActive(true));
        Color start = colours.GetComponent<MeshRenderer>().material.color;
        Assert.Null(spinner.transform.parent);
        Assert.Null(walker.t1.parent);

        Frames.Run(1f);
        Assert.Equal(90f, props[0].transform.eulerAngles.y, 1);
        Assert.Equal(45f, props[1].transform.eulerAngles.y, 1);
        Assert.Equal(50f, props[2].transform.eulerAngles.x, 1);
        Assert.NotEqual(Quaternion.identity.eulerAngles, spinner.transform.eulerAngles);
        Vector3 offset = jitter.transform.position - new Vector3(5, 5, 5);
        Assert.True(offset != Vector3.zero && Mathf.Abs(offset.x) <= 1 && Mathf.Abs(offset.y) <= 1 && Mathf.Abs(offset.z) <= 1);
        Assert.NotEqual(start, colours.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(315f, looker.transform.eulerAngles.y, 1);
        Assert.InRange(walker.transform.position.z, 0f, 0.2f);
        Assert.Equal(walker.t2.position, walker.target);
        Assert.Equal(180f, walker.transform.eulerAngles.y, 1);
        Assert.Equal(0f, recoil.transform.position.x, 1);
        Assert.Equal(2f, scroller.GetComponent<MeshRenderer>().material.GetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap")).x, 1);
        Assert.Equal(2, animator.currentmat);
        Assert.Same(animator.mats[2], animator.GetComponent<MeshRenderer>().material);

        // SendMessage calls the visibility callbacks directly; the script hides the renderer on
        // one and shows it on the other.
        hider.gameObject.SendMessage("OnBecameInvisible");
        Assert.False(hider.GetComponent<MeshRenderer>().enabled);
        hider.gameObject.SendMessage("OnBecameVisible");
        Assert.True(hider.GetComponent<MeshRenderer>().enabled);
    }
}
