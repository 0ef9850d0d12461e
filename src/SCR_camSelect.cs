/*
 * Runs one preview camera for a selection screen: it parks itself at a base point far out along x
 * (id * 1000 + 1000), spawns a character, a placeholder or a vehicle there, and renders through
 * its child "cam" into a screen rect sized by the local player count. Pose, camera distance and
 * field of view are each held as two-element arrays where index 1 is the target and index 0 the
 * value shown, and Update eases index 0 toward index 1 each frame. Viewport width opens and closes
 * the same way through the scale pair. StartUpCharacter or StartUpVehicle must run first, since
 * they set posBase, the rect values and the name text that later calls use.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_camSelect : MonoBehaviour 
{
	//object references
	private Transform cam;
	private GameObject unknown;

	private Vector2 rectAnchor;
	private Vector2 rectPosBase;
	private Vector2 rectScaleBase;
	private Vector2 rectScaleDefault;
	private Vector2 rectPos;
	private Vector3 posBase;
	private SCR_text text;
	public SCR_character character;
	private int fontStyle;
	public SCR_vehicle vehicle;

	//values
	private int cCurrent = -2;
	private bool moving;
	private float[] scale = new float[2] { 0, 1 };
	private Vector3[] pos = new Vector3[2];
	private Quaternion[] rot = new Quaternion[2];
	private float[] camZ = new float[2];
	private float[] fov = new float[2];
	private float moveSpeed = 6;

	void Awake () 
	{
		// The child camera is needed by DisplayScale and UpdateDisplay.
		cam = transform.Find("cam");
	}

	public void StartUpCharacter (int id) 
	{
		moving = true;
		posBase = new Vector3(id * 1000f + 1000f, 0, 0);
	
		float posX = 0, posY = 0, textY = 0;
		//0.625, 0.5, 0.4, 0.3
		rectAnchor = new Vector2 (0.5f, 0.5f);
		Vector2 defaultOffset = new Vector2(0, 0);

		if (SCR_main.localPlayerTotal == 1)
		{
			rectScaleBase = new Vector2(0.625f, 0.625f);
			defaultOffset = new Vector2(-0.26f, -0.05f);
			posX = 0;
			posY = 0.12f;
			fontStyle = 1;
		}
		else if (SCR_main.localPlayerTotal == 2)
		{
			rectScaleBase = new Vector2(0.5f, 0.5f);
			posX = 0.5f;
			posY = 0.132f;
		}
		else if (SCR_main.localPlayerTotal == 3)
		{
			rectScaleBase = new Vector2(0.4f, 0.4f);
			posX = 0.4f;
			posY = 0.137f;
		}
		else if (SCR_main.localPlayerTotal == 4)
		{
			rectScaleBase = new Vector2(0.3f, 0.35f);
			posX = 0.33f;
			posY = 0.120f;
		}

		// fontStyle is only set for a single player and otherwise keeps its earlier value,
		// starting at 0.
		if (fontStyle == 0)
		{
			textY = -0.01f;
		}
		else
		{
			textY = -0.13f;
		}

		// Spreads players evenly around the centre: with two players and posX 0.5, id 0 gives
		// -0.25 and id 1 gives 0.25; with one player posX is 0, so x comes only from the offset,
		// -0.26.
		rectPosBase = new Vector2(id * posX - SCR_main.localPlayerTotal * posX * 0.5f + posX * 0.5f, posY) + defaultOffset;
		text = SCR_gui.CreateText(string.Empty, new Vector2(rectPosBase.x, textY), rectAnchor, "orange", "middle", fontStyle, 150);

		SetScale();
	}

	public void StartUpVehicle (int id, Vector2 _pos, Vector2 _anchor) 
	{
		moving = true;
		posBase = new Vector3(id * 1000f + 1000f, 0, 0);

		Vector2[] posAdd = new Vector2[4] {new Vector2(0, 0.325f), new Vector2(0, 0.175f), new Vector2(0, 0.175f), new Vector2(0, 0.175f) };
		Vector2[] posScale = new Vector2[4] { new Vector2(0.85f, 0.7f), new Vector2(0.65f, 0.375f), new Vector2(0.65f, 0.375f), new Vector2(0.65f, 0.375f) };

		// Rows are picked by localPlayerTotal - 1, so only totals 1 to 4 index these tables.
		rectPosBase = _pos + posAdd[SCR_main.localPlayerTotal - 1];
		rectAnchor = _anchor;
		rectScaleBase = posScale[SCR_main.localPlayerTotal - 1];

		SetScale();
		// Sets the target to pose 0; the copies below then snap the shown values to it so the view
		// starts there without easing.
		SetVehiclePos (0);
	
		//move to pos
		pos[0] = pos[1];
		rot[0] = rot[1];
		camZ[0] = camZ[1];
		fov[0] = fov[1];
		UpdateDisplay();
	}
	
	public void SetScale ()
	{
		// Only the width is corrected by aspectShrink; height stays as given.
		rectScaleDefault = new Vector2 (rectScaleBase.x * SCR_gui.aspectShrink, rectScaleBase.y);
		rectPos = new Vector2(rectAnchor.x + rectPosBase.x * SCR_gui.aspectShrink, rectAnchor.y + rectPosBase.y);
		DisplayScale();
	}

	//characters
	public void SetCharacter (int com) 
	{
		// cCurrent starts at -2, which matches no character index and not the placeholder value
		// -1, so the first call always builds a preview.
		if (cCurrent != com)
		{
			cCurrent = com;
		
			//remove
			if (character)
			{
				character.Remove();
			}
			if (unknown)
			{
				Destroy(unknown);
			}

			//character
			if (cCurrent >= 0)
			{
				// com is used directly as the index into characterObj.
				GameObject newObj = Instantiate(SCR_main.characterObj[com], posBase, Quaternion.identity) as GameObject;
				character = newObj.GetComponent<SCR_character>();
				character.StartUp(1, null);
				text.AlterText(character.chaName);
			}
			//unknown
			else
			{
				unknown = Instantiate(SCR_gui.unknownObj, posBase, Quaternion.Euler(new Vector3 (0, 180, 0))) as GameObject;
				unknown.transform.Find("MESH_unknown").renderer.material.mainTexture = SCR_gui.unknownTex;
				text.AlterText(string.Empty);
			}

			// forcePos true puts the camera on its new pose at once instead of easing to it.
			CharacterSelected(false, true);
		}
	}

	public void CharacterSelected (bool com, bool forcePos)
	{
		// Shifts by one so the placeholder (-1) reads row 0 and characters 0 to 4 read rows 1 to
		// 5.
		int tableIndex = cCurrent + 1;
	
		float[] posY = new float[0];
		// These locals hide the fields of the same name, which is why the fields are written
		// through this below.
		float[] camZ = new float[0];
		Vector3[] rotEuler = new Vector3[0];
		float[] fov = new float[0];

		if (com)
		{
			posY = new float[6] {0,			1.17f,	1.1f,	0.67f,	0.61f,		1.025f};
			camZ = new float[6] {0,			1.70f,	1.50f,	2f,		1.53f,		1.6f};
			rotEuler = new Vector3[6] {new Vector3(0, 0, 0),
							 new Vector3 (17.4f, 179, 0),
							 new Vector3 (12.3f, 178.85f, 0),
							 new Vector3 (353.5f, 192.80f, 0),
							 new Vector3 (7, 180, 0),
							 new Vector3 (7, 183.54f, 0)
			};
			fov = new float[6] {35,		35,		35,		27,		25,		35};
		}
		else
		{
			posY = new float[6] {0,			0.80f,	0.70f,	0.65f,	0.58f,		1.0f};
			camZ = new float[6] {1.85f,		3,		2.75f,	2.54f,	2.45f,		2.85f};
			rotEuler = new Vector3[6] {new Vector3(0, 0, 0),
							 new Vector3 (355f, 203f, 0),
							 new Vector3 (2.5f, 173.8f, 0),
							 new Vector3 (355f, 207.2f, 0),
							 new Vector3 (355f, 166, 0),
							 new Vector3 (342, 186, 0)
							 
			};
			fov = new float[6] {35,		35,		35,		35,		35,		35};
		}

		pos[1] = posBase + Vector3.up * posY[tableIndex];
		rot[1] = Quaternion.Euler(rotEuler[tableIndex]); 
		this.camZ[1] = camZ[tableIndex];
		this.fov[1] = fov[tableIndex];

		//anim
		if (character)
		{
			if (com)
			{
				character.PlayAnim(9);
			}
			else
			{
				character.PlayAnim(8);
			}
		}

		if (forcePos)
		{
			pos[0] = pos[1];
			rot[0] = rot[1];
			this.camZ[0] = this.camZ[1];
			this.fov[0] = this.fov[1];
			UpdateDisplay();
		}
	}

	//vehicles
	public void SetVehicle (int cSlot, int vSlot)
	{
		//remove 
		if (vehicle)
		{
			vehicle.Remove();
		}
		
		// The vehicle is built at posBase from the customisation arrays of slot vSlot.
		vehicle = SCR_main.CreateVehicle(cSlot, 
                                         SCR_customVehicle.vHull[vSlot], 
                                         SCR_customVehicle.vTire[vSlot],
                                         SCR_customVehicle.vAccessory[vSlot],
                                         SCR_customVehicle.GetLevel(vSlot),
                                         SCR_customVehicle.vColour[vSlot],
                                         posBase,
                                         Quaternion.identity);
		vehicle.StartUpMenu(0);
	}

	public void SetVehiclePos (int com)
	{
		// com picks one of two views, 0 or 1.
		Vector3[] posAdd = new Vector3[2] {posBase + Vector3.up * 0.30f, posBase + Vector3.up * 0.54f + Vector3.right * -0.14f};

		Quaternion[] rotAdd = new Quaternion[2] {Quaternion.Euler(new Vector3 (22, 220, 0)), Quaternion.Euler(new Vector3 (357.7f, 202.3f, 0))};

		float[] camZ = new float[2] {5, 4};
		float[] fov = new float[2] {35, 30};

		pos[1] = posAdd[com]; 
		rot[1] = rotAdd[com];
		this.camZ[1] = camZ[com];
		this.fov[1] = fov[com];
	}
	
	void Update () 
	{
		if (scale[0] != scale[1])
		{
			UpdateScale();
		}
		if (moving)
		{
			UpdateMovement();
			UpdateDisplay();
		}
	}

	//scale
	void UpdateScale ()
	{
		// Steps by counterMult per frame, so a full open from 0 to 1 takes 1 / counterMult frames.
		scale[0] = Mathf.MoveTowards(scale[0], scale[1], 1 * SCR_main.counterMult);
		DisplayScale();

		// Reaching zero is only treated as a close when the target is also zero, so the opening
		// from 0 does not remove the object.
		if (scale[0] == 0 && scale[1] == 0)
		{
			Remove();
		}
	}

	void DisplayScale ()
	{
		// The rect stays centred on rectPos while its width scales: rectPos.x 0.5, width 0.625 and
		// scale 0.5 give x 0.34375 and width 0.3125.
		Rect rect = new Rect(rectPos.x - rectScaleDefault.x * 0.5f * scale[0], rectPos.y - rectScaleDefault.y * 0.5f, rectScaleDefault.x * scale[0], rectScaleDefault.y);
		cam.camera.rect = rect;
	}

	//move
	void UpdateMovement ()
	{
		// Each frame closes moveSpeed * deltaTime of the remaining gap (about 10% at 60 fps), so
		// values ease in and only approach the target.
		pos[0] = Vector3.Lerp(pos[0], pos[1], moveSpeed * Time.deltaTime);
		rot[0] = Quaternion.Slerp(rot[0], rot[1], moveSpeed * Time.deltaTime);
		camZ[0] = Mathf.Lerp(camZ[0], camZ[1], moveSpeed * Time.deltaTime);
		fov[0] = Mathf.Lerp(fov[0], fov[1], moveSpeed * Time.deltaTime);
	}

	//update display
	void UpdateDisplay ()
	{
		transform.position = pos[0];
		transform.rotation = rot[0];
		// The camera sits camZ behind the rig on its local z axis, so the rig's rotation orbits it
		// around the spawned object.
		cam.transform.localPosition = new Vector3(0, 0, -camZ[0]);
		cam.camera.fieldOfView = fov[0];
	}

	//kill
	public void Kill ()
	{
		// Only the target changes; UpdateScale shrinks the view and calls Remove once it reaches
		// zero.
		scale[1] = 0;
	}

	void Remove ()
	{
		if (character)
		{
			character.Remove();
		}

		if (vehicle)
		{
			vehicle.Remove();
		}

		if (unknown)
		{
			Destroy(unknown);
		}

		if (text)
		{
			text.Kill();
		}

		// Runs after the character, vehicle, placeholder and text are cleared, so nothing spawned
		// by this camera remains.
		SCR_main.DestroyObj(gameObject);
	}
}
