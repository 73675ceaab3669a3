/*
 * Cycles a test character through its outfits and a fixed loop of run, sit, die and idle
 * animations. OnValidate builds the outfit list by grouping child renderers whose names start with
 * Outfit. Update moves through four turns, each starting after the previous wait has passed: show
 * the next outfit and run for duration1 seconds, sit for duration2, die for duration2, then stand
 * idle for duration3 and start over. Reset restarts the loop so that the next turn shows the
 * outfit at the given index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Test_Outfits : MonoBehaviour
{
    public int counter = 0;

    [SerializeField]
    float duration1=20;
    [SerializeField]
    float duration2=4;
    [SerializeField]
    float duration3 = 1;
    float time =0;
    int turn = 0;

    [System.Serializable]
    public class Outfit
    {
        public string name;
        public List<GameObject> parts=new List<GameObject>();

        public Outfit(string name, List<GameObject> list)
        {
            this.name = name;
            this.parts = list;
        }

        internal void Enable(bool enabled=true)
        {
            parts.ForEach(z=>z.SetActive(enabled));
        }
    }

    public List<Outfit> outfits;

    public Animator animator;


    private void OnValidate()
    {
        animator = GetComponent<Animator>();
        // Inactive renderers are included so that hidden outfits are still found.
        var outfits = GetComponentsInChildren<Renderer>(true).Where(z => z.name.StartsWith("Outfit")).ToList();
        // Groups renderers by the four characters after "Outfit_", and the label is cut at the
        // first underscore. For example, "Outfit_Red_Top" gives key "Red_" and name "Red".
        // A shorter rest is taken whole.
        var groups = outfits.GroupBy(z => new string(z.name.Skip(z.name.IndexOf("Outfit_") + 7).Take(4).ToArray())).ToList();
        // Each outfit holds the game objects of every renderer in its group, so enabling it
        // switches all of its parts together.
        this.outfits = groups.Select(z => new Outfit(z.Key.Contains("_")?z.Key.Substring(0, z.Key.IndexOf("_")):z.Key, z.Select(x => x.gameObject).ToList())).ToList();
    }

    public void Reset(int index)
    {
        time = 0;
        turn = 0;
        // Set one below the index because turn 0 increments counter before using it; Reset(0) sets
        // -1, which becomes 0.
        counter = index - 1;
        animator.SetTrigger("Idle");
        animator.SetBool("Standing", true);
    }

    void Update()
    {
        // The time field starts at 0, so turn 0 begins on the first frame where Time.time is above
        // it.
        if (time<Time.time&&turn==0)
        {
            time = Time.time + duration1;
            outfits.ForEach(z => z.Enable(false));
            counter++;
            // Wraps back to the first outfit after the last; with three outfits the order is 0, 1,
            // 2, 0.
            if(counter == outfits.Count)
                counter = 0;
            outfits[counter].Enable();
            animator.SetBool("Run", true);
            turn++;
        }
        if (time < Time.time && turn == 1)
        {
            time = Time.time + duration2;
            animator.SetBool("Run", false);

            animator.SetTrigger("Sit");
            turn++;
        }

        if (time < Time.time && turn == 2)
        {
            // The die phase reuses duration2 as its wait.
            time = Time.time + duration2;
            animator.SetTrigger("Idle");
            animator.SetBool("Standing", true);
            animator.SetTrigger("Die");
            turn++;
        }

        if (time < Time.time && turn == 3)
        {
            time = Time.time + duration3;
            animator.SetTrigger("Idle");
            animator.SetBool("Standing", true);
            turn =0;
        }
    }
}
