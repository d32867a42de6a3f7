/*
 * Animates a character's eyes toward the object carrying the opposite glass tag. Start picks that
 * target and begins two timers: a blink loop on the parent's Animator and a repeating toggle of
 * lookAt. Each frame, Update calls Rotate, which applies one pose chosen by the flags in this
 * order: lookStraight, lookDown, tracking the target while lookAt is false, otherwise offset up.
 * Rotate moves children 0 and 1, their first children and child 3, while EyeBrowWink plays on
 * child 2's Animator.
 */
using UnityEngine;

public class LookAT : MonoBehaviour {

    [HideInInspector]
    public GameObject TargetPlayer;

    public GlassFill gf;
    public FemalFill ff;

    [HideInInspector]
    public bool lookAt;
    [HideInInspector]
    public bool lookDown;
    [HideInInspector]
    public bool lookStraight;

    void Start () {
        // Blink schedules itself again, so this one call starts an endless loop with a new 1.5–3.5
        // s delay each time.
        Invoke ("Blink", Random.Range (1.5f, 3.5f));
        // The delay and interval are drawn once, so each object keeps a fixed toggle period
        // between 2.5 and 4.5 s.
        InvokeRepeating ("LookAtSwitch", Random.Range (2.5f, 4.5f), Random.Range (2.5f, 4.5f));

        if (transform.tag == "MaleGlass") {
            TargetPlayer = GameObject.FindGameObjectWithTag ("FemaleGlass");
        } else if (transform.tag == "FemaleGlass") {
            TargetPlayer = GameObject.FindGameObjectWithTag ("MaleGlass");
        }
    }

    void Blink () {
        // Requires an Animator on the parent, or this throws every time the loop fires.
        transform.parent.GetComponent<Animator> ().SetTrigger ("Blink");
        Invoke ("Blink", Random.Range (1.5f, 3.5f));
    }

    void LookAtSwitch () {
        lookAt = !lookAt;
    }

    void Update () {
        Rotate ();
    }

    public void EyeBrowWink () {
        transform.GetChild (2).GetComponent<Animator> ().Play ("EyeBrowWink");
    }

    public void Rotate () {
        if (transform.tag == "MaleGlass") {
            // lookStraight wins over lookDown, which wins over the lookAt toggle.
            if (lookStraight) {
                transform.GetChild (0).eulerAngles = Vector3.zero;
                transform.GetChild (1).eulerAngles = Vector3.zero;
                transform.GetChild (3).localEulerAngles = Vector3.zero;
                transform.GetChild (0).GetChild (0).localPosition = Vector3.zero;
                transform.GetChild (1).GetChild (0).localPosition = Vector3.zero;
            } else if (lookDown) {
                transform.GetChild (0).eulerAngles = Vector3.zero;
                transform.GetChild (1).eulerAngles = Vector3.zero;
                transform.GetChild (3).localEulerAngles = Vector3.zero;
                transform.GetChild (0).GetChild (0).localPosition = new Vector3 (0, -0.05f, 0);
                transform.GetChild (1).GetChild (0).localPosition = new Vector3 (0, -0.05f, 0);
                // Squashes the first children to 0.7 height in this pose.
                transform.GetChild (0).GetChild (0).localScale = new Vector3 (1, 0.7f, 1);
                transform.GetChild (1).GetChild (0).localScale = new Vector3 (1, 0.7f, 1);
            } else if (lookAt == false) {
                // The offset lies along local x, so once the parent turns to face the target it
                // points toward the target.
                transform.GetChild (0).GetChild (0).localPosition = new Vector3 (0.05f, 0, 0);
                transform.GetChild (1).GetChild (0).localPosition = new Vector3 (0.05f, 0, 0);
                // Converting to Vector2 drops z. For example, a target straight above gives diff
                // (0, 2), so Atan2 gives 90 degrees about z.
                Vector2 diff = TargetPlayer.transform.position - transform.position;
                float rot = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg;
                Quaternion target = Quaternion.AngleAxis (rot, Vector3.forward);
                // Slerp clamps t to 1, so 10f snaps the rotation straight to the target every
                // frame instead of easing.
                transform.GetChild (0).rotation = Quaternion.Slerp (transform.GetChild (0).rotation, target, 10f);
                transform.GetChild (1).rotation = Quaternion.Slerp (transform.GetChild (1).rotation, target, 10f);
            } else {
                transform.GetChild (0).eulerAngles = Vector3.zero;
                transform.GetChild (1).eulerAngles = Vector3.zero;
                transform.GetChild (3).localEulerAngles = Vector3.zero;
                transform.GetChild (0).GetChild (0).localPosition = new Vector3 (0, 0.05f, 0);
                transform.GetChild (1).GetChild (0).localPosition = new Vector3 (0, 0.05f, 0);
            }
        }

        // Same poses as the MaleGlass block; objects with other tags are not changed.
        if (transform.tag == "FemaleGlass") {
            if (lookStraight) {
                transform.GetChild (0).eulerAngles = Vector3.zero;
                transform.GetChild (1).eulerAngles = Vector3.zero;
                transform.GetChild (3).localEulerAngles = Vector3.zero;
                transform.GetChild (0).GetChild (0).localPosition = Vector3.zero;
                transform.GetChild (1).GetChild (0).localPosition = Vector3.zero;
            } else if (lookDown) {
                transform.GetChild (0).eulerAngles = Vector3.zero;
                transform.GetChild (1).eulerAngles = Vector3.zero;

                transform.GetChild (3).localEulerAngles = Vector3.zero;
                transform.GetChild (0).GetChild (0).localPosition = new Vector3 (0, -0.05f, 0);
                transform.GetChild (1).GetChild (0).localPosition = new Vector3 (0, -0.05f, 0);
                transform.GetChild (0).GetChild (0).localScale = new Vector3 (1, 0.7f, 1);
                transform.GetChild (1).GetChild (0).localScale = new Vector3 (1, 0.7f, 1);
            } else if (lookAt == false) {
                transform.GetChild (0).GetChild (0).localPosition = new Vector3 (0.05f, 0, 0);
                transform.GetChild (1).GetChild (0).localPosition = new Vector3 (0.05f, 0, 0);
                Vector2 diff = TargetPlayer.transform.position - transform.position;
                float rot = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg;
                Quaternion target = Quaternion.AngleAxis (rot, Vector3.forward);
                transform.GetChild (0).rotation = Quaternion.Slerp (transform.GetChild (0).rotation, target, 10f);
                transform.GetChild (1).rotation = Quaternion.Slerp (transform.GetChild (1).rotation, target, 10f);

            } else {
                transform.GetChild (0).eulerAngles = Vector3.zero;
                transform.GetChild (1).eulerAngles = Vector3.zero;
                transform.GetChild (3).localEulerAngles = Vector3.zero;
                transform.GetChild (0).GetChild (0).localPosition = new Vector3 (0, 0.05f, 0);
                transform.GetChild (1).GetChild (0).localPosition = new Vector3 (0, 0.05f, 0);
            }
        }
    }
}
