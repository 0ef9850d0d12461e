/*
 * Runs the title screen. Awake loads the background and title prefab and sets up the GUI camera
 * and fade. Update then steps a timed state machine that shows the title icon and then a start
 * prompt, and finally waits in state 0 for a click or a device press. FinishTitle removes the
 * prompt and title, then fades out toward the menu scene.
 */
using UnityEngine;

public class SCR_title : MonoBehaviour
{
    GameObject titleObj;
    GameObject[] logoObj;

    SCR_icon title;
    SCR_icon[] logo;
    SCR_input input;

	float stateCounter;
	/// <summary>
	/// Values 1 and 2 are the reveal steps, 0 waits for input, and 10 is finished.
	/// </summary>
	int state = 1;

    void Awake()
    {
        input = GameObject.FindWithTag("Main").GetComponent<SCR_input>();

        GameObject background = Instantiate(Resources.Load("Objects/Gui/OBJ_titleBackground", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        BFDebug.NotUsed(background);

        string objPath = "Objects/Gui/Icon/OBJ_";
        titleObj = Resources.Load(objPath + "title", typeof(GameObject)) as GameObject;
        logoObj = new GameObject[1] {
			Resources.Load(objPath + "logoOddity", typeof(GameObject)) as GameObject, 
		};
        for (int i = 0; i < logoObj.Length; i++)
        {
            BFDebug.NotUsed(logoObj[i]);
        }

		SCR_gui.CreateGuiCam(0);
        SCR_gui.CreateFade(0);
    }

    void Update()
    {
		if (state > 0)
				UpdateState ();
		else {
			if (SCR_input.mouseControl) {
				if (Input.GetMouseButtonDown (0))
					FinishTitle ();
			} else {
				int inslot;
				inslot = input.InputListen ();
				if (inslot >= 0) {
					// The device that answered becomes the first player's input slot.
					SCR_input.inputSlot [0] = inslot;
					FinishTitle ();
				}
			}
		}
    }

    void UpdateState()
    {
        stateCounter += Time.deltaTime;
		// The counter resets on each step, so the title appears after 0.12s and the prompt about
		// 0.08s later, around 0.20s in.
		if (state == 1 && stateCounter > 0.12f) {
			GameObject titleInstance = Instantiate (titleObj, Vector3.zero, Quaternion.identity) as GameObject;
			title = titleInstance.GetComponent<SCR_icon> ();
			title.StartUp (new Vector2 (0.0f, 0.23f), new Vector2 (0.5f, 0.5f));
			title.SetScaleSpeed (1.75f, 1.75f);
			StateNext ();
		}
		if (state == 2 && stateCounter >= 0.08f) {

			string buttonNotice;
			if(SCR_input.mouseControl)
			{
				buttonNotice = "Tap screen to start";
			}
			else
			{
				buttonNotice = "Press SPACE or a Gamepad button";
			}
            SCR_text promptText = SCR_gui.CreateText(buttonNotice, new Vector2(0.0f, -0.20f), new Vector2(0.5f, 0.5f), "white", "middle", 1, 100);
            promptText.SetGlower();
			SetState (0);
		}
    }

	void StateNext()
    {
		state++;
		stateCounter = 0;
    }

	void SetState(int com)
    {
		state = com;
		stateCounter = 0;
    }

	void FinishTitle()
    {
		// State 10 matches no branch in UpdateState, so further input can't call FinishTitle
		// again.
		SetState (10);
        SCR_gui.RemoveText(100);
        title.Kill();
        SCR_soundControl.PlayMenuSound(2);
		SCR_main.gotoScene = "menu";
		SCR_main.FadeOut (0);
	}
}
