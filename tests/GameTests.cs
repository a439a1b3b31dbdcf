/*
 * Checks the scripts by feeding a new Scene scripted input lines through Step and then asserting
 * on its fields. xUnit builds a new GameTests instance for each test, so every test gets its own
 * scene, but Input and Time are static and carry over from one test to the next. Play and CraftAxe
 * chain lines so that a test can reach a state, such as holding the axe, before it checks
 * anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that these tests, which share the static Input and Time, never run in parallel.
public class GameTests
{
    readonly Scene scene = new Scene();

    void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            scene.Step(line);
        }
    }

    /// <summary>
    /// The empty line releases F, so Input.GetKeyDown sees F pressed anew on the stone line.
    /// </summary>
    void CraftAxe() => Play("F Wood", "", "F SmallStone", "R");

    [Fact]
    public void LightFlickersBetweenFourAndFive()
    {
        // Ten empty frames, reading the light's intensity after each one.
        var seen = Enumerable.Range(0, 10).Select(_ => { scene.Step(""); return scene.light.intensity; }).ToList();
        Assert.All(seen, intensity => Assert.InRange(intensity, 4f, 5f));
        // At least two different readings show that the intensity changes from frame to frame
        // rather than settling on one value.
        Assert.True(seen.Distinct().Count() > 1);
    }

    [Fact]
    public void CraftingTheAxeTakesAStickAndAStone()
    {
        // A stick alone is not enough: R leaves it in the right hand and gives no axe.
        Play("F Wood", "R");
        Assert.False(scene.player.hasAxe);
        Assert.True(scene.player.right);

        Play("F SmallStone", "R");
        Assert.True(scene.player.hasAxe && scene.player.AXE.activeSelf);
        Assert.False(scene.player.right || scene.player.left);
        Assert.False(scene.player.RightHand.activeSelf || scene.player.LeftHand.activeSelf);
    }

    [Fact]
    public void ThrowingShowsTheItemOutOfTheHandMovingForward()
    {
        CraftAxe();
        // Picking up a stick and a stone while carrying the axe hides the axe.
        Play("F Wood", "", "F SmallStone");
        Assert.False(scene.player.AXE.activeSelf);
        var stick = scene.player.pickedWood;
        var stone = scene.player.pickedStone;

        // Q and E in the same frame throw both items at once.
        Play("QE");
        foreach (var (item, container) in new[] { (stick, scene.player.branches), (stone, scene.player.stones) })
        {
            Assert.True(item.activeSelf);
            Assert.Same(container, item.transform.parent);
            // Items start at rest with the default mass of 1, so a z velocity of 5 is exactly what
            // the throw added.
            Assert.Equal(5, item.GetComponent<Rigidbody>().velocity.z);
        }
        Assert.False(scene.player.right || scene.player.left);
        Assert.False(scene.player.RightHand.activeSelf || scene.player.LeftHand.activeSelf);
        Assert.True(scene.player.AXE.activeSelf);
    }

    [Fact]
    public void HoldingFAtTheTreeWithTheAxeFellsItAfterAboutTwelveSeconds()
    {
        CraftAxe();
        var frames = 0;
        // Capped at 1000 frames, so a tree that never falls fails the range check instead of
        // looping forever.
        for (; !scene.tree.fall && frames < 1000; frames++)
        {
            scene.Step("F Tree");
        }
        // At 0.02 seconds a frame, the range 11.9 to 12.3 seconds means 595 to 615 frames.
        Assert.InRange(frames * Time.deltaTime, 11.9f, 12.3f);
        Assert.Equal(0, scene.tree.hp);
        Assert.True(scene.fallenTree.activeSelf);
        Assert.Equal(2, scene.tree.GetComponent<Animator>().GetInteger("Start"));
        var sound = scene.tree.GetComponent<AudioSource>();
        Assert.Same(scene.tree.falling, sound.clip);
        Assert.True(sound.isPlaying);
        Assert.False(scene.player.AXE.GetComponent<Animator>().GetBool("Cutting"));
    }

    [Fact]
    public void ReleasingFOrHoldingAStickStopsTheShake()
    {
        CraftAxe();
        var shake = scene.tree.GetComponent<Animator>();
        var sound = scene.tree.GetComponent<AudioSource>();
        var cutting = scene.player.AXE.GetComponent<Animator>();
        Play("F Tree");
        Assert.Equal(1, shake.GetInteger("Start"));
        Assert.True(sound.isPlaying && cutting.GetBool("Cutting"));

        // The tag without F means F was released while the player stays at the tree.
        Play("Tree");
        Assert.Equal(0, shake.GetInteger("Start"));
        Assert.False(sound.isPlaying || cutting.GetBool("Cutting"));

        // With a stick in hand, pressing F at the tree starts no shake and no sound.
        Play("F Wood", "F Tree");
        Assert.Equal(0, shake.GetInteger("Start"));
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void RubbingAStickOnTheTrunkEveryOtherFrameLightsTheFire()
    {
        scene.Step("F Wood");
        for (var i = 0; i < 40 && !scene.player.fired; i++)
        {
            // Alternating lines make F a fresh press every second frame, for at most 40 frames.
            scene.Step(i % 2 == 0 ? "Trunk" : "F Trunk");
        }
        Assert.True(scene.player.fired && scene.fire.firing);
        Assert.True(scene.fire.gameObject.activeSelf && scene.fire.transform.GetChild(0).gameObject.activeSelf);

        // Leaving the trunk clears fired.
        scene.Step("");
        Assert.False(scene.player.fired);

        // A hand turned past -0.4 on z freezes the rubbing animation until the player leaves.
        var hand = scene.player.RightHand;
        // Euler(0, 0, -60) turns by half of -60 degrees, giving a z component of sin(-30°) = -0.5,
        // which is past -0.4.
        hand.transform.localRotation = Quaternion.Euler(0, 0, -60);
        scene.Step("Trunk");
        Assert.False(hand.GetComponent<Animator>().enabled);
        scene.Step("");
        Assert.True(hand.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void RubbingOnceEveryTwentyFramesNeverLightsTheFire()
    {
        scene.Step("F Wood");
        for (var i = 0; i < 400; i++)
        {
            // One press every 20 frames is one every 0.4 seconds, kept up for 400 frames, which is
            // 8 seconds.
            scene.Step(i % 20 == 1 ? "F Trunk" : "Trunk");
        }
        Assert.False(scene.player.fired || scene.fire.gameObject.activeSelf);
    }

    [Fact]
    public void VPlaysTheTreeSound()
    {
        // V alone, with no tag, starts the tree's sound.
        scene.Step("V");
        Assert.True(scene.tree.GetComponent<AudioSource>().isPlaying);
    }
}
