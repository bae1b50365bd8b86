/*
 * Snaps every object tagged Flower, Tree or Shrub to a fixed pose of its grow clip whenever the
 * matching inspector toggle changes, and it does this while editing too, since the script runs in
 * edit mode. Start collects the objects by tag, registers the matching clip on each one's
 * Animation and makes it the default clip. Update compares each toggle with the state last
 * applied. On a change it poses every object in that group by setting the clip time, freezing the
 * clip's speed and sampling it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InstaGrow : MonoBehaviour
{
    private GameObject[] flowers;
    private GameObject[] trees;
    private GameObject[] shrubs;

    private Animation[] flowerAnims;
    private Animation[] treeAnims;
    private Animation[] shrubAnims;

    public bool growFlowers;
    public bool growTrees;
    public bool growShrubs;

    private bool flowersEnabled;
    private bool treesEnabled;
    private bool shrubsEnabled;

    public AnimationClip flowerGrow;
    public AnimationClip shrubGrow;
    public AnimationClip treeGrow;

    void Start()
    {
        flowers = GameObject.FindGameObjectsWithTag("Flower");
        shrubs = GameObject.FindGameObjectsWithTag("Shrub");
        trees = GameObject.FindGameObjectsWithTag("Tree");

        flowerAnims = new Animation[flowers.Length];
        for (int i = 0; i < flowers.Length; i++)
        {
            // Every tagged object needs an Animation component and each clip field must be
            // assigned, or Start throws before any arrays are complete.
            flowerAnims[i] = flowers[i].animation;
            flowerAnims[i].AddClip(flowerGrow, flowerGrow.name);
            flowerAnims[i].clip = flowerGrow;
        }

        treeAnims = new Animation[trees.Length];
        for (int i = 0; i < trees.Length; i++)
        {
            treeAnims[i] = trees[i].animation;
            treeAnims[i].AddClip(treeGrow, treeGrow.name);
            treeAnims[i].clip = treeGrow;
        }

        shrubAnims = new Animation[shrubs.Length];
        for (int i = 0; i < shrubs.Length; i++)
        {
            shrubAnims[i] = shrubs[i].animation;
            shrubAnims[i].AddClip(shrubGrow, shrubGrow.name);
            shrubAnims[i].clip = shrubGrow;
        }

        // Each applied flag starts as the opposite of its toggle, so Update applies the current
        // pose on the first frame.
        flowersEnabled = !growFlowers;
        treesEnabled = !growTrees;
        shrubsEnabled = !growShrubs;
    }

    void Update()
    {
        if (growFlowers != flowersEnabled)
        {
            for (int i = 0; i < flowerAnims.Length; i++)
            {
                if (growFlowers)
                {
                    // Speed 0 freezes the clip at the chosen time and Sample applies that pose
                    // immediately; flowers use 30 s when the toggle is on and 0 when it is off.
                    flowerAnims[i][flowerGrow.name].time = 30f;
                    flowerAnims[i][flowerGrow.name].speed = 0;
                    flowerAnims[i].Play();
                    flowerAnims[i].Sample();
                }
                else
                {
                    flowerAnims[i][flowerGrow.name].time = 0f;
                    flowerAnims[i][flowerGrow.name].speed = 0;
                    flowerAnims[i].Play();
                    flowerAnims[i].Sample();
                }
            }

            // Recording the applied state means the poses are rewritten only on the frame the
            // toggle changes, not on every frame.
            flowersEnabled = growFlowers;
        }

        if (growTrees != treesEnabled)
        {
            for (int i = 0; i < treeAnims.Length; i++)
            {
                if (growTrees)
                {
                    // Trees use 60 s when growTrees is on, and shrubs below use 70 s.
                    treeAnims[i][treeGrow.name].time = 60f;
                    treeAnims[i][treeGrow.name].speed = 0;
                    treeAnims[i].Play();
                    treeAnims[i].Sample();
                }
                else
                {
                    treeAnims[i][treeGrow.name].time = 0f;
                    treeAnims[i][treeGrow.name].speed = 0;
                    treeAnims[i].Play();
                    treeAnims[i].Sample();
                }
            }
            treesEnabled = growTrees;
        }

        if (growShrubs != shrubsEnabled)
        {
            for (int i = 0; i < shrubAnims.Length; i++)
            {
                if (growShrubs)
                {
                    shrubAnims[i][shrubGrow.name].time = 70f;
                    shrubAnims[i][shrubGrow.name].speed = 0;
                    shrubAnims[i].Play();
                    shrubAnims[i].Sample();
                }
                else
                {
                    shrubAnims[i][shrubGrow.name].time = 0f;
                    shrubAnims[i][shrubGrow.name].speed = 0;
                    shrubAnims[i].Play();
                    shrubAnims[i].Sample();
                }
            }
            shrubsEnabled = growShrubs;
        }
    }
}
