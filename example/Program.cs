// The start: builds two glasses as the scene would and plays the engine's frames.
using System;
using UnityEngine;

var male = Scene.Glass ("MaleGlass", -1, -1);
var female = Scene.Glass ("FemaleGlass", 1, 1);
for (int second = 1; second <= 10; second++) {
    Engine.Run (1);
    foreach (var glass in new[] { male, female })
        Console.WriteLine ($"{second,2} s {glass.tag}: lookAt {glass.lookAt}, eye {glass.transform.GetChild (0).eulerAngles.z:0}, " +
            $"pupil {glass.transform.GetChild (0).GetChild (0).localPosition}, blinks {glass.transform.parent.GetComponent<Animator> ().log.Count}");
}
male.lookDown = true;
male.EyeBrowWink ();
Engine.Run (Engine.frame);
Console.WriteLine ($"MaleGlass looks down: pupil {male.transform.GetChild (0).GetChild (0).localPosition}, " +
    $"eyebrows played {string.Join (", ", male.transform.GetChild (2).GetComponent<Animator> ().log)}");

public static class Scene {
    // A body holding the blink Animator, with the glass under it: children 0 and 1 the eyes, each
    // with its pupil, 2 the eyebrows with their Animator, 3 the part that LookAT zeroes.
    public static LookAT Glass (string tag, float x, float y) {
        var body = new GameObject ();
        body.AddComponent<Animator> ();
        var glass = new GameObject { tag = tag };
        glass.transform.parent = body.transform;
        glass.transform.position = new Vector3 (x, y, 0);
        for (int i = 0; i < 4; i++) {
            var part = new GameObject ();
            part.transform.parent = glass.transform;
            if (i < 2) new GameObject ().transform.parent = part.transform;
            if (i == 2) part.AddComponent<Animator> ();
        }
        return glass.AddComponent<LookAT> ();
    }
}
