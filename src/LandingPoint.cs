/*
 * Runs a two-stage helicopter landing mission. Once the fire's health reaches zero, the first pad
 * appears. Touching it with the helicopter's start flag off fades the screen black and swaps in an
 * animated helicopter. When that animation nears its end, the screen fades again and the
 * controllable helicopter and main camera are restored. The second pad appears only after the
 * first is reached, and settling on it ends the mission through Pause. Each instance picks its
 * role from its GameObject name, and the static flags share progress between both pads.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandingPoint : MonoBehaviour
{
    //GameObjects
    GameObject heli, heliWithAnim, mainCamera;
    public Pause plane;
    public GameObject objectiveText;
    //Others
    Texture2D blackT;
    string name;
    static bool animStarted;//static because player needs to start only on this touch event
    public static bool reachedSecondLP, reachedFirstLP;//static bcoz accesibility form heli in first plane
    /// <summary>
    /// activated records whether Enable has run for this pad; each *TextShown flag makes its
    /// objective message appear only once.
    /// </summary>
    bool activated, showBlack, timerON, fireTextShown, land1TextShown, land2TextShown;
    /// <summary>
    /// blackAlpha is the overlay opacity drawn by OnGUI (0 clear, 1 opaque); timer counts the
    /// 3-second blackout; textShowTimer counts how long the current message has been up.
    /// </summary>
    float blackAlpha, timer, textShowTimer;
    void Start()
    {
        //As its a ChildObject
        if (objectiveText.activeInHierarchy)
            objectiveText.SetActive(false);
        // Awake could only find this object while it was active, because GameObject.Find skips
        // inactive objects, so it is hidden here in Start instead.
        heliWithAnim.SetActive(false);
        name = gameObject.name;
        // Pads start hidden, untouchable and untagged; the switch in Update enables each one when
        // its condition holds.
        Disable();
        //static Variables, for Dependencies, reinitialize every-time
        reachedFirstLP = false; reachedSecondLP = false;
        activated = false; showBlack = false; timerON = false; animStarted = false;
        fireTextShown = false; land1TextShown = false; land2TextShown = false;
        //On Screen Blacking
        blackAlpha = 0;
        timer = 0;
        textShowTimer = 0;
    }
    private void Awake()
    {
        blackT = Resources.Load("Black", typeof(Texture2D)) as Texture2D;
        heli = GameObject.Find("Gunship");
        heliWithAnim = GameObject.Find("HeliForAnimation");
        mainCamera = GameObject.Find("Main Camera");
    }
    /// <summary>
    /// Turning the collider off also stops OnTriggerStay, which would otherwise restart the
    /// blackout timer every physics step while the helicopter stays on the pad.
    /// </summary>
    void Disable()
    {
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gameObject.tag = "Untagged";
    }
    void Enable()
    {
        gameObject.GetComponent<CapsuleCollider>().enabled = true;
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.tag = "LandingPoint";
    }
    //  Update is called once per frame
    void Update()
    {
        // Resetting textShowTimer gives the landing message its own 6 seconds on screen before the
        // last branch below hides it.
        if (FireScript.fireHealth == 0 && !land1TextShown)
        {
            textShowTimer = 0;
            land1TextShown = true;
            objectiveText.GetComponent<Text>().text = "Carefully Land with slow speed in the Landing Area";
            if (!objectiveText.activeInHierarchy)
                objectiveText.SetActive(true);
        }
        // Example: nothing is shown for the first 6 s; at 6 s "Extinguish the Fire" appears and
        // the timer restarts, so the last branch hides it at about 12 s.
        if (!fireTextShown)
        {
            textShowTimer += Time.deltaTime;
            if (textShowTimer >= 6f)
            {
                textShowTimer = 0;
                fireTextShown = true;
                objectiveText.GetComponent<Text>().text = "Extinguish the Fire";
                if (!objectiveText.activeInHierarchy)
                    objectiveText.SetActive(true);
            }
        }
        else if (textShowTimer < 6f)
        {
            textShowTimer += Time.deltaTime;
        }
        else if (objectiveText.activeInHierarchy)
            objectiveText.SetActive(false);
        // After 3 seconds the overlay is left fully opaque and starts fading out; the first expiry
        // swaps in the animated helicopter at the real one's pose, and the next expiry swaps back.
        if (timerON)
        {
            timer += Time.deltaTime;
            if (timer >= 3f)
            {
                timerON = false;
                timer = 0;
                showBlack = false;
                blackAlpha = 1;
                if (!animStarted && !heliWithAnim.activeInHierarchy)
                {
                    animStarted = true;
                    heliWithAnim.SetActive(true);
                    heliWithAnim.transform.position = heli.transform.position;
                    heliWithAnim.transform.rotation = heli.transform.rotation;
                    heli.SetActive(false);
                    mainCamera.SetActive(false);
                }
                else if (animStarted && heliWithAnim.activeInHierarchy)
                {
                    heliWithAnim.SetActive(false);
                    heli.SetActive(true);
                    mainCamera.SetActive(true);
                }
            }
        }
        // At 90% of the landing clip, another black fade and 3-second countdown start, ending in
        // the swap back above.
        if (animStarted && heliWithAnim.animation[heliWithAnim.animation.clip.name].normalizedTime >= 0.9f)
        {
            showBlack = true;
            blackAlpha = 0;
            timerON = true;
            timer = 0;
        }
        if (showBlack)
        {
            // Lerping toward 1.2 lets alpha actually cross 1 instead of only approaching it; alpha
            // after s seconds is about 1.2·(1 − e^(−0.5s)), about 0.01 after one 60 fps frame and
            // 0.93 after 3 s.
            blackAlpha = Mathf.Lerp(blackAlpha, 1.2f, Time.deltaTime * 0.5f);
            if (blackAlpha >= 1.0f)
            {
                blackAlpha = 1.0f;
                heli.GetComponent<HeliController>().start = false;
            }
        }
        else
        {
            // Same curve toward −0.2 so the fade-out reaches 0; from 1 it takes about 3.6 s.
            blackAlpha = Mathf.Lerp(blackAlpha, -0.2f, Time.deltaTime * 0.5f);
            if (blackAlpha <= 0.0f)
            {
                blackAlpha = 0.0f;
                // The return message is shown once, and only after the screen is clear and the
                // real helicopter is active again.
                if (animStarted && heli.activeInHierarchy && !reachedSecondLP && !land2TextShown)
                {
                    land2TextShown = true;
                    textShowTimer = 0;
                    objectiveText.GetComponent<Text>().text = "Get Back To the Hospital and Land with slow speed";
                    if (!objectiveText.activeInHierarchy)
                        objectiveText.SetActive(true);
                }
                // Each pad disables itself once its own overlay is clear after the second pad is
                // reached; only LandingPoint2 reports completion.
                if (reachedSecondLP)//if second LP is touched
                {
                    if (name == "LandingPoint2")
                        plane.Missioncomplete();
                    enabled = false;
                    return;
                }
            }
        }
        // The first pad shows while the fire is out and hides once reached; the second shows after
        // the first is reached and is hidden by its own touch in OnTriggerStay.
        switch (name)
        {
            case "LandingPoint1":
                if (FireScript.fireHealth == 0)//fire dependency
                {
                    if (!reachedFirstLP && !activated)
                    {
                        Enable();
                        activated = true;
                    }
                    if (reachedFirstLP && activated)
                    {
                        Disable();
                        activated = false;
                    }
                }
                break;
            case "LandingPoint2":
                if (reachedFirstLP && !activated)
                {
                    activated = true;
                    Enable();
                }
                break;
        }
    }
    void OnTriggerStay(Collider other)
    {
        // If first collided object has tag "Player"
        if (other.tag == "Player" && !other.GetComponent<HeliController>().start)
        {
            if (name == "LandingPoint1")
            {
                reachedFirstLP = true;
                showBlack = true;
                blackAlpha = 0;
                timerON = true;
                timer = 0;
            }
            if (name == "LandingPoint2")
            {
                Disable();
                reachedSecondLP = true;
                showBlack = true;
                blackAlpha = 0;
                timerON = true;
                timer = 0;
            }
        }
    }
    /// <summary>
    /// Both branches draw the same full-screen texture; the split only skips drawing once a
    /// fade-out has reached 0.
    /// </summary>
    void OnGUI()
    {	//Fade in effect
        if (showBlack)
        {
            GUI.color = new Color(1, 1, 1, blackAlpha);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackT);
        }
        else
        {// to Fade out
            if (blackAlpha > 0)
            {
                GUI.color = new Color(1, 1, 1, blackAlpha);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackT);
            }
        }
    }
}
