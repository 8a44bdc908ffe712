/*
 * Runs the tutorial as a state machine on tutPhase. StartTutorial fades in and plays the intro
 * narration, then WaitForAttack enters the attack phase. After that, Update advances the phase
 * when the rabbit or deer is destroyed, when DemonEyesManager reports active, or when
 * PlayerManager.killCount reaches set values. Each step plays a narrator clip after a delay, and
 * coroutines show on-screen prompts and enable InputManager flags once the clip's length has
 * passed. Narrators are indexed 0 to 8 and onScreenMessages 0 to 2. EndScene disables input, shows
 * the end menu and frees the cursor.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;


public class TutorialManager : MonoBehaviour
{
    public enum TutPhase
    {
        start,
        attack,
        search,
        motion,
        end,
	    mes_A,
	    mes_B,
	    mes_C,
	    mes_D,
	    real_End
    }

    public TutPhase tutPhase;
    public Transform rabbit;
    public Transform deer;

    public AudioClip[] narrators;
    public GameObject[] onScreenMessages;
    public GameObject mainScreen;

    private AudioSource audio;

    public Animator fadeImage;

    public AudioClip impactSound;

    public GameObject endMenu;


    void Awake()
    {
        audio = GetComponent<AudioSource>();
     
    }

    /// <summary>
    /// The phase checks run in order within one frame, so a change can be picked up by the next
    /// check in the same Update. killCount is compared for equality, so each phase advances only
    /// while its exact count holds.
    /// </summary>
    void Update()
    {
        if (tutPhase == TutPhase.attack) 
        {
            // A destroyed Unity object compares as false, so this fires once the rabbit is
            // destroyed.
            if (!rabbit) 
            {
                tutPhase = TutPhase.search;

                // Attack input stays off until WaitForMove turns it back on.
                InputManager.attackActive = false;

                onScreenMessages[0].SetActive(false);

                StartWithDelay(2f, narrators[2]);
                
                StartCoroutine(WaitForSearch());
            }

        }
        if (tutPhase == TutPhase.search) 
        {
            if (DemonEyesManager.instance.isActive)
            {
                tutPhase = TutPhase.motion;

                onScreenMessages[1].SetActive(false);

                StartWithDelay(2f, narrators[3]);

                StartCoroutine(WaitForMove());
            }

        }
        if (tutPhase == TutPhase.motion)  
        {
            if (!deer) 
            {
                tutPhase = TutPhase.end;

                StartWithDelay(2f, narrators[4]);

                onScreenMessages[2].SetActive(false);
            }

        }
		// Kill counts 4, 6 and 9 play narrators 5, 6 and 7. A count of 13 starts EndScene.
		if (tutPhase == TutPhase.end)  
		{
			if (PlayerManager.killCount == 4) 
			{
                StartWithDelay(2.5f, narrators[5]);

				tutPhase = TutPhase.mes_A;
			}

		}
		if (tutPhase == TutPhase.mes_A)  
		{
			if (PlayerManager.killCount == 6) 
			{
			StartWithDelay(2.5f, narrators[6]);


			tutPhase = TutPhase.mes_B;
			}

		}
		if (tutPhase == TutPhase.mes_B)  
		{
			if (PlayerManager.killCount == 9) 
			{
                StartWithDelay(2.5f, narrators[7]);


				tutPhase = TutPhase.mes_C;
			}

		}

		if (tutPhase == TutPhase.mes_C)  
		{
			if (PlayerManager.killCount == 13) 
			{
				StartCoroutine (EndScene ());

				// mes_D has no branch, so Update stops changing phase once EndScene is running.
				tutPhase = TutPhase.mes_D;
			}

		}
	}

    IEnumerator FadeInAnimation()
    {
        fadeImage.SetTrigger("FadeIn");

        // Waits out the fade-in so the main screen is hidden while covered.
        yield return new WaitForSeconds(2.5f);

        mainScreen.SetActive(false);

        fadeImage.SetTrigger("FadeOut");

        yield return new WaitForSeconds(2.5f);


        // Narrator 0 plays only after both 2.5-second fades, which is 5 seconds after
        // StartTutorial.
        audio.clip = narrators[0];
        audio.Play();

        StartCoroutine(WaitForAttack());

    }

    public void StartTutorial()
    {
        StartCoroutine(FadeInAnimation());


        audio.PlayOneShot(impactSound);

        GameManager.inGame = true;
    }

    IEnumerator WaitForAttack()
    {
       
        // Waiting the clip's length makes the next clip start as this one ends.
        yield return new WaitForSeconds(narrators[0].length);

        audio.clip = narrators[1];
        audio.Play();

        yield return new WaitForSeconds(narrators[1].length);


        onScreenMessages[0].SetActive(true);

        InputManager.attackActive = true;

        // The attack phase is entered only after both intro clips finish, so Update ignores the
        // rabbit until then.
        tutPhase = TutPhase.attack;
    }

    IEnumerator WaitForSearch()
    {
        
        yield return new WaitForSeconds(narrators[2].length);

        onScreenMessages[1].SetActive(true);
        InputManager.demonSightActive = true;
    }

    IEnumerator WaitForMove()
    {
     
        yield return new WaitForSeconds(narrators[3].length);

        onScreenMessages[2].SetActive(true);

        InputManager.attackActive = true;
        InputManager.demonSightActive = true;

        InputManager.motionActive = true;
        InputManager.mouseActive = true;


    }

    /// <summary>
    /// Each call replaces audio.clip, so a clip that starts later cuts off any clip still playing.
    /// </summary>
    void StartWithDelay(float delay, AudioClip audioClip)
    {
        StartCoroutine(StartWithDelayAsync(delay, audioClip));
    }

    IEnumerator StartWithDelayAsync(float delay, AudioClip audioClip)
    {
        yield return new WaitForSeconds(delay);

        audio.clip = audioClip;
        audio.Play();
    }


    IEnumerator EndScene()
    {
        yield return new WaitForSeconds(2.5f);

        audio.clip = narrators[8];
        audio.Play();

        // Leaves three seconds after the final narration before fading.
        yield return new WaitForSeconds(narrators[8].length + 3);

        fadeImage.SetTrigger("FadeIn");


        yield return new WaitForSeconds(2.5f);

        InputManager.attackActive = false;
        InputManager.demonSightActive = false;

        InputManager.motionActive = false;
        InputManager.mouseActive = false;

        endMenu.SetActive(true);
        fadeImage.SetTrigger("FadeOut");

        
        GameManager.inGame = false;

        // Shows and unlocks the cursor so the end menu can be used with the mouse.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void OpenTwitter()
    {
        // In the web player, the page opens through browser JavaScript in a new tab. Otherwise it
        // goes to the system URL handler.
        if (Application.isWebPlayer)
        {
            Application.ExternalEval("window.open('https://twitter.com/SampleDev','_blank')");
        }
        else
        {
            Application.OpenURL("https://twitter.com/SampleDev");
        }
    }

    public void OpenMoreGames()
    {
        // Same web-player branching as OpenTwitter.
        if (Application.isWebPlayer)
        {
            Application.ExternalEval("window.open('http://www.sample-games.example/moregames','_blank')");
        }
        else
        {
            Application.OpenURL("http://www.sample-games.example/moregames");
        }
    }
}
