/*
 * Drives LookAT through the stub engine: each test resets time, scene and pending invokes, builds
 * a male glass at (-1, -1) and a female one at (1, 1), runs whole frames, then reads the eye
 * angles, pupil positions and Animator logs that remain.
 */
using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LookATTests {
    LookAT male, female;

    public LookATTests () {
        Engine.Reset ();
        male = Scene.Glass ("MaleGlass", -1, -1);
        female = Scene.Glass ("FemaleGlass", 1, 1);
    }

    static float Eye (LookAT glass, int i = 0) => glass.transform.GetChild (i).eulerAngles.z;
    /// <summary>
    /// Reads the pupil of eye 1, not eye 0.
    /// </summary>
    static Transform Pupil (LookAT glass) => glass.transform.GetChild (1).GetChild (0);

    [Fact]
    public void GlassesFaceEachOtherAndAnUntaggedOneIsLeftAlone () {
        var other = Scene.Glass ("Untagged", 3, 0);
        Engine.Run (Engine.frame);
        Assert.Same (female.gameObject, male.TargetPlayer);
        Assert.Same (male.gameObject, female.TargetPlayer);
        // Male to female is the offset (2, 2), atan2 45 degrees; the reverse, -135, reads as 225
        // because the stub keeps angles in 0 to 360.
        Assert.Equal (45, Eye (male, 1), 0.01);
        Assert.Equal (225, Eye (female), 0.01);
        Assert.Equal ("(0.05, 0.00, 0.00)", $"{Pupil (female).position}");
        Assert.Null (other.TargetPlayer);
        Assert.Equal ("0 (0.00, 0.00, 0.00)", $"{Eye (other)} {Pupil (other).position}");
    }

    [Fact]
    public void BodyBlinksAgainAndAgain () {
        var blinks = male.transform.parent.GetComponent<Animator> ().log;
        Engine.Run (3.6f);
        Assert.Contains ("Blink", blinks);
        Engine.Run (3.5f);
        Assert.True (blinks.Count > 1);
    }

    [Fact]
    public void LookSwitchesBetweenTheOtherGlassAndUp () {
        Engine.Run (4.6f);
        Assert.True (male.lookAt);
        Assert.Equal ("0 (0.00, 0.05, 0.00)", $"{Eye (male)} {Pupil (male).position}");
        // Stops when lookAt turns false, or after 225 frames (4.5 s) so the test cannot hang;
        // Update runs before the invokes each frame, so one more frame follows before the eye is
        // read.
        for (int frames = 0; male.lookAt && frames < 225; frames++) Engine.Run (Engine.frame);
        Engine.Run (Engine.frame);
        Assert.Equal (45, Eye (male), 0.01);
    }

    [Fact]
    public void LookStraightComesBeforeLookDown () {
        // The first frame runs Start, so lookDown is set only after it.
        Engine.Run (Engine.frame);
        male.lookDown = true;
        Engine.Run (Engine.frame);
        Assert.Equal (0, Eye (male), 0.01);
        Assert.Equal ("(0.00, -0.05, 0.00) 0.7", $"{Pupil (male).position} {Pupil (male).localScale.y}");
        male.lookStraight = true;
        Engine.Run (Engine.frame);
        Assert.Equal ("(0.00, 0.00, 0.00)", $"{Pupil (male).position}");
    }

    [Fact]
    public void EyeBrowWinkPlaysOnTheEyebrows () {
        female.EyeBrowWink ();
        Assert.Equal (new[] { "EyeBrowWink" }, female.transform.GetChild (2).GetComponent<Animator> ().log);
    }
}
