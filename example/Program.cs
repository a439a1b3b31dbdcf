// Does the engine's part for the scripts in src/: builds the scene in code, then plays one frame
// for each line of standard input and prints the state after it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Scene keeps every object it creates in objects, in creation order, and both the constructor's
// Start pass and Step's Update pass walk that order. Step turns each line into the held keys and
// at most one touched object. It then sends the player its trigger messages, sends Update to each
// active object, and reads the fields the scripts changed back into one state line. The loop stops
// when ReadLine returns null at the end of input.
var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(scene.Step(line));
}

public class Scene
{
    /// <summary>
    /// Words that name a tag rather than keys; Step resolves such a word to the first active object
    /// that carries the tag.
    /// </summary>
    static readonly string[] Tags = { "Tree", "Wood", "SmallStone", "Trunk" };
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly Player player;
    public readonly Tree tree;
    public readonly GameObject fallenTree;
    public readonly Fire fire;
    public readonly Light light;
    /// <summary>
    /// The object the player stood in on the previous frame, or null; Step compares it with the new
    /// one to decide whether OnTriggerExit is due.
    /// </summary>
    GameObject inside;

    public Scene()
    {
        player = Add("Player").AddComponent<Player>();
        // The hands and the axe are created inactive, so the Update loop in Step skips them until
        // something activates them.
        player.RightHand = Add("RightHand", player.transform, false);
        player.RightHand.AddComponent<Animator>();
        player.LeftHand = Add("LeftHand", player.transform, false);
        player.AXE = Add("AXE", player.transform, false);
        player.AXE.AddComponent<Animator>();
        player.branches = Add("branches").transform;
        player.stones = Add("stones").transform;
        // Two sticks go under branches and two stones under stones. Only sticks get a Wood script,
        // and every item gets a Rigidbody, whose velocity Held reads.
        foreach (var tag in new[] { "Wood", "Wood", "SmallStone", "SmallStone" })
        {
            var item = Add(tag == "Wood" ? "stick" : "stone", tag == "Wood" ? player.branches : player.stones);
            item.tag = tag;
            if (tag == "Wood")
            {
                item.AddComponent<Wood>();
            }
            item.AddComponent<Collider>();
            item.AddComponent<Rigidbody>();
        }

        var forest = Add("forest").transform;
        fallenTree = Add("fallenTree", forest, false);
        tree = Add("tree", forest).AddComponent<Tree>();
        tree.gameObject.tag = "Tree";
        tree.gameObject.AddComponent<MeshCollider>().convex = true;
        tree.gameObject.AddComponent<Animator>();
        tree.gameObject.AddComponent<AudioSource>();
        tree.falling = new AudioClip();

        var trunk = Add("trunk");
        trunk.tag = "Trunk";
        trunk.AddComponent<Trunk>();
        trunk.AddComponent<Collider>();
        // The fire and its flames start inactive; flames is the fire's only child, the one tests
        // reach with GetChild(0).
        fire = Add("fire", trunk.transform, false).AddComponent<Fire>();
        Add("flames", fire.transform, false);

        light = Add("light").AddComponent<Light>();
        light.gameObject.AddComponent<LightControl>();

        // Start reaches every object, inactive ones included, unlike Update in Step, which reaches
        // only active ones.
        foreach (var item in objects)
        {
            item.SendMessage("Start");
        }
        // A new game starts with no key held.
        Input.SetKeys(new KeyCode[0]);
    }

    /// <summary>
    /// Only objects made through Add are recorded in objects, so only they are found by tag words
    /// or sent Start and Update by this host.
    /// </summary>
    GameObject Add(string name, Transform parent = null, bool active = true)
    {
        var item = new GameObject(name);
        item.transform.parent = parent;
        item.SetActive(active);
        objects.Add(item);
        return item;
    }

    // One frame: the line's words are the keys held and at most one tag, the object the player
    // stands in.
    public string Step(string line)
    {
        var keys = new List<KeyCode>();
        GameObject now = null;
        // Empty entries are dropped, so an empty line holds no keys and touches no object.
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (Tags.Contains(word))
            {
                // A later tag word in the same line replaces an earlier one, and a tag with no
                // active object left, such as Wood once both sticks are hidden, leaves now null.
                now = objects.FirstOrDefault(item => item.activeSelf && item.tag == word);
            }
            else if (word.All(key => "EFQRV".Contains(key)))
            {
                // One key per letter, so "QE" holds Q and E in the same frame; a repeated letter
                // is harmless because SetKeys builds a set.
                keys.AddRange(word.Select(key => Enum.Parse<KeyCode>(key.ToString())));
            }
            else
            {
                // An unknown word is reported and skipped, and the frame still runs.
                Console.WriteLine("unknown word: " + word);
            }
        }

        // Each line is a fixed 0.02 seconds, so 50 lines make one second of game time.
        Time.deltaTime = 0.02f;
        // SetKeys moves the previous frame's keys to the before set that GetKeyDown compares
        // against, so a key held on two lines in a row counts as pressed only on the first.
        Input.SetKeys(keys);
        if (inside != null && inside != now)
        {
            // Exit is sent only when the player leaves an object or switches to another, and it
            // comes before the Stay for the new one.
            player.gameObject.SendMessage("OnTriggerExit", inside.GetComponent<Collider>());
        }
        if (now != null)
        {
            // Stay is sent on every frame the line names an object, not only on entry, and no
            // OnTriggerEnter is ever sent.
            player.gameObject.SendMessage("OnTriggerStay", now.GetComponent<Collider>());
        }
        inside = now;
        // The filter is checked as the loop reaches each object, so an object that an earlier
        // Update activates or deactivates in the same frame already gets or misses its own Update.
        foreach (var item in objects.Where(item => item.activeSelf))
        {
            item.SendMessage("Update");
        }

        return $"right={player.right} left={player.left} hasAxe={player.hasAxe} axe={player.AXE.activeSelf} " +
            $"stick={Held(player.pickedWood)} stone={Held(player.pickedStone)} hp={tree.hp} fall={tree.fall} " +
            $"fallen={fallenTree.activeSelf} fire={fire.gameObject.activeSelf} firing={fire.firing} light={light.intensity:0.00}";
    }

    static string Held(GameObject item)
    {
        // Gives "-" for an empty slot, otherwise the item's parent name and z velocity, for
        // example branches:5 after a throw.
        return item == null ? "-" : item.transform.parent.gameObject.name + ":" + item.GetComponent<Rigidbody>().velocity.z;
    }
}
