/*
 * Runs one kart. StartUp builds the meshes, bones, effects and stats from the chosen parts.
 * StartUpRace then adds the physics, sound, item and path components, and StartUpPlayer or
 * StartUpOpponent attaches a controller. Each frame, Update eases steering, speed, drift, boost,
 * fall and hit timers, then copies this object's position and a smoothed rotation onto the
 * separate visual body. FixedUpdate builds a velocity from driveSpeed and boostExtra, advances
 * futurePos, corrects it against other vehicles, walls and ground, and moves the kinematic
 * rigidbody there. Controllers drive it through InputSpeed, InputDir and UpdateTurning, while
 * state, controlOn and invulnerable gate which actions, inputs and animations take effect.
 */
using UnityEngine;
using System.Collections;

public class SCR_vehicle : MonoBehaviour
{
	[HideInInspector] public int id;
	
	//vehicle setup
	private SCR_vehicleSetup vs;
	
	//special cases
	[HideInInspector] public bool isMenu;
	/// <summary>
	/// InputSpeed forces coasting at 0 and zeroes driveSpeed below 2. InputDir accepts steering
	/// only at 2.
	/// </summary>
	[HideInInspector] public int controlOn = 0; //0 = off, 1 = movement only, 2 = full
	/// <summary>
	/// finishTime is taken from the stage timer when progress reaches the track length. gpPlace is
	/// read from SCR_main in grand prix mode.
	/// </summary>
	[HideInInspector] public float finishTime, gpPlace, gpPoints;
	/// <summary>
	/// Holds when a player control component is attached and no opponent component is set. It gates
	/// the event tracking calls.
	/// </summary>
	public bool IsPlayerVehicle {
		get { return pControl != null && opponent == null; }
	}
	 
	//other scripts
	[HideInInspector] public Transform vehicle;
	[HideInInspector] public SCR_character character;
	[HideInInspector] public SCR_playerControl pControl;
	[HideInInspector] public SCR_opponent opponent;
	private SCR_stage stage;
	[HideInInspector] public SCR_pathfinder pathfinder;
	
	/// <summary>
	/// Created only in StartUpPlayer. UpdateMovement turns it by half the drift yaw offset.
	/// </summary>
	[HideInInspector] public GameObject camDir;
	/// <summary>
	/// driftDir is the heading the car actually travels along. rotDir is the target orientation for
	/// the visual body. Both are created in StartUpRace under "navHolder".
	/// </summary>
	private GameObject driftDir, rotDir;
	/// <summary>
	/// Smoothed rotation copied to the visual body each frame.
	/// </summary>
	private Quaternion rot;
	/// <summary>
	/// Yaw in degrees, kept in [0, 360) by AddRot.
	/// </summary>
	[HideInInspector] public float rotX;
	[HideInInspector] public int place;
	
	/// <summary>
	/// futurePos is where the rigidbody is moved at the end of each Fixed step. velocity holds only
	/// the horizontal motion, because vertical speed lives in ySpeed[0].
	/// </summary>
	[HideInInspector] public Vector3 futurePos, velocity;
	[HideInInspector] public float velMag;
	
	private bool drifting;
	[HideInInspector] public bool falling;
	private float groundOffset = 0.05f,
	rbDrag = 2.2f;
	
	private bool sinking;
	private float fallCounter;
	[HideInInspector] public bool grounded = true;
	/// <summary>
	/// Slot 0 eases toward the sum of slots 1 to 3. Slot 1 is 1 or 0.55 by surface, slot 2 is the
	/// glide wing bonus, and slot 3 is 0.31 while the popTart is on.
	/// </summary>
	[HideInInspector] public float[] driveSpeedMult = {1, 1, 0, 0}; //normal, offroad, item, popTart
	private bool onRoad = true;
	/// <summary>
	/// The index of the layer that hits first becomes surfType in DetectSurface, so road must stay
	/// at 0.
	/// </summary>
	private int[] layerMask; //0 = road, 1 = offRoad
	
	[HideInInspector] public Rigidbody rb;
	/// <summary>
	/// Lerp rate for velocity and wheel spin. StartSink raises it to 10 and ResetPos restores it.
	/// </summary>
	private float drag;
	
	private Transform steeringWheel;
	private Vector3 steeringWheelRotDefault;
	
	[HideInInspector] public Transform boneBase;
	
	// speed vars
	private float [] speedMax = new float[2]; // 0 = max speed forward, 1 = max speed backwards
	/// <summary>
	/// Kept unscaled so UpdateRubberBanding always scales from the stat value and not from a
	/// previous result.
	/// </summary>
	private float speedMaxDefault;
	/// <summary>
	/// engineSpeed is the throttle speed. driveSpeed is that speed times driveSpeedMult[0], and
	/// driveSpeedDecimal is driveSpeed over the forward maximum, which DriftCheck tests.
	/// </summary>
	private float engineSpeed;
	private float driveSpeed, driveSpeedDecimal;
	
	//base vehicle stats
	private float[] acceleration = new float[4]; // 0 = base, 1 = slowdown, 2 = speedup, 3 = overspeed
	private float handling;
	/// <summary>
	/// Recomputed every frame in UpdateDrift and used by UpdateTurning as degrees per second at
	/// full input.
	/// </summary>
	[HideInInspector] public float handlingFinal;
	
	//dynamic vehicle stats
	[HideInInspector] public float[] turnDir = new float[2];
	
	/// <summary>
	/// Slot 0 scales the travel heading offset in UpdateMovement. Slot 1 scales the visual yaw in
	/// Update. StartUpOpponent narrows slot 0 to -25.
	/// </summary>
	private float[] driftAngle = { -38.5f, 45f }; //to direct travel, to directed the front
	private float[] driftCondition = { 0.6f, 0.997f }; //min speed decimal, min turning decimal
	[HideInInspector] public float[] driftTotal = new float[2];
	private float[] driftRotOffset = new float[2];
	
	/// <summary>
	/// Rises from 0 to 2 as driftCounter[0] passes slots 1 and 2. On release, driftState - 1 picks
	/// the boost type.
	/// </summary>
	private int driftState;
	private float[] driftCounter = { 0, 1, 2.15f }; //[0] = counter [1] = flare up 0[1], flare up 1[2]
	
	/// <summary>
	/// Turning multiplier while airborne. SetGlideWing raises it to 1.
	/// </summary>
	private float airTurnMult = 0.35f;
	
	/// <summary>
	/// -1 means no boost. Otherwise it indexes boostDuration and boostSpeedArray.
	/// </summary>
	[HideInInspector] public int boostType = -1;
	/// <summary>
	/// Slot 0 is the current boost strength, which Update eases toward slot 1 at 1.35 per second.
	/// BoostStart sets both slots to 1 and BoostStop sets slot 1 to 0.
	/// </summary>
	[HideInInspector] public float[] boostSpeed = new float[2];
	private float[] boostDuration = { 0.45f, 0.75f, 0.9f, 2.95f }; //mush1, mush2, mush3, nitro
	/// <summary>
	/// Scaled once by the boost stat in StartUp.
	/// </summary>
	private float[] boostSpeedArray = { 19, 19, 21, 25 }; //mush1, mush2, mush3, nitro
	/// <summary>
	/// boostCounter is the seconds of boost left. boostExtra is the speed added along the facing
	/// direction, recomputed in UpdateMovement.
	/// </summary>
	private float boostCounter,
	boostExtra;
	
	private bool resetting; 
	/// <summary>
	/// Slot 0 is the current vertical speed, which UpdateSpeed moves toward slot 1 at slot 2 units
	/// per second while airborne.
	/// </summary>
	private float[] ySpeed = { 0, -30f, 22f }; //0 = final ySpeed, 1 = gravity, 2 = float counter
	private float axleRotMult = 25f;
	
	//visuals
	private static float resetY = 10f;
	private Transform[] axle;
	private Vector3[] axleRotDefault;
	private Transform[] wheel;
	private Vector3[] wheelRotDefault;
	private float wheelRotSpeed, wheelRot;
	/// <summary>
	/// Opposite signs make the left and right wheel bones spin the same way on screen.
	/// </summary>
	private int[] wheelRotDir;
	
	/// <summary>
	/// Slot 0 is the hull, slot 1 the tires, and slot 2 the tracks when the setup has them.
	/// </summary>
	private Texture[] tex = new Texture[2];
	private Renderer[] mesh = new Renderer[2];
	private float trackOffset;
	
	private bool shakeOn;
	private float shakeDir;
	private float shakeOffset;
	private float shakeForce;
	
	private SCR_engine engine;
	private SCR_particle nitroFlame;
	
	/// <summary>
	/// Drift dust emitter. The drift sound comes from the same spawned object.
	/// </summary>
	private ParticleEmitter driftDust;
	private bool driftDustOn = true;
	private Vector3 [] driftDustDir = new Vector3[2];
	
	private bool racing;
	[HideInInspector] public SCR_itemHandler itemHandler;
	[HideInInspector] public bool popTartOn;
	private SCR_popTart popTart;
	/// <summary>
	/// Applied to the character every frame. PopTartStart shifts it sideways.
	/// </summary>
	private Vector3 characterOffset = Vector3.zero;
	
	/// <summary>
	/// Used for the trigger sphere, the wall cast and vehicle overlap.
	/// </summary>
	[HideInInspector] public float hitRadius;
	/// <summary>
	/// 0 means none, 1 a spin after a hit, 2 the spin settling, and 10 the popTart.
	/// </summary>
	[HideInInspector] public int invulnerable;
	/// <summary>
	/// Slot 0 is the current extra yaw in degrees and slot 1 the target, either +360 or -360 after
	/// a hit.
	/// </summary>
	private float[] spinOffset = new float[2]; //offset, destination
	/// <summary>
	/// Seconds since the last SetInvulnerable call.
	/// </summary>
	private float iCounter; //counter
	
	//attachments
	private SCR_icon iconParent;
	private SCR_accessory accessory;
	[HideInInspector] public SCR_leFaceFace leFaceFace;
	
	/// <summary>
	/// Levels 1 to 3 index glideWingSpeedMult at level - 1, and 0 means no wing.
	/// </summary>
	private int glideWingLevel;
	private static float[] glideWingSpeedMult = new float[]{ 0.1f, 0.15f, 0.185f };
	[HideInInspector] public SCR_dashWing dashWing;
	
	//specs
	[HideInInspector] public int[] partType;
	[HideInInspector] public int[] partLevel;
	
	//colour = main colour, second colour
	[HideInInspector] public int colour;
	/// <summary>
	/// Scales the forward top speed and the base handling.
	/// </summary>
	private float rubberBandMult = 1f;
	
	//state control
	private int state; // 0 = no interrupt, 1 = throw, 2 = hit, 3 = popTart, 4 = fall
	/// <summary>
	/// Indexed as [current state][requested state]. A 1 allows the change in SetState.
	/// </summary>
	private int[][] stateAllowed;// {no intrrupt, throw, hit, popTart, fall}
	
	//sound
	private SCR_sound[] SND_engine;
	private SCR_sound SND_drift;
	private SCR_sound SND_bash;
	private SCR_sound SND_land;
	private SCR_sound SND_impact;
	private SCR_sound SND_jump;
	private SCR_sound SND_item;
	private SCR_soundStack SND_bashVehicle;
	
	/// <summary>
	/// Returns 1 when the state changed. Example: from throw (1) a hit (2) is allowed, but rows 3
	/// and 4 are all zero, so popTart and fall can only be left with forceOn. Requesting the
	/// current state is always refused without forceOn. Each change also resets the character's
	/// throw and plays the idle, popTart or fall animation.
	/// </summary>
	public int SetState(int com, bool forceOn){
		int allowed = stateAllowed[state][com];
		if(forceOn) allowed = 1;
		
		if(allowed == 1){
			character.ResetThrow();
			if(com == 0) character.PlayAnim(0); //idle
			if(com == 3) character.PlayAnim(4); //popTart
			if(com == 4) character.PlayAnim(5); //fall
			
			state = com;
		}
		return allowed;
	}
	
	/// <summary>
	/// Chooses the animation only in the uninterrupted state. Animation 1 plays while the boost
	/// target is still on.
	/// </summary>
	private void UpdateState(){
		if(state == 0){ //anim
			if(boostSpeed[1] == 0) character.PlayAnim(0);
			else character.PlayAnim(1);
		}
	}
	
	/// <summary>
	/// Must run before the other StartUp methods, because they use engine, hitRadius, mesh and the
	/// bones found here. The vehicle must have children named "hull" and "tires" with the bone
	/// names searched below. Steps run in order: stats, meshes, character, bones, effects, engine,
	/// then the steering wheel and accessory.
	/// </summary>
	public void StartUp(Transform _vehicle, int hullType, int tireType, int accessoryType, int[] _partLevel, int _colour){
		
		vs = GetComponent<SCR_vehicleSetup>();
		
		int i = 0;
		
		layerMask = new int[]{ 256, 512 }; //0 = road, 1 = offRoad
		gameObject.tag = "Vehicle";
		
		//control
		stateAllowed = new int[5][];
		stateAllowed[0] = new int[]{ 0, 1, 1, 1, 1 };  //no interrupt
		stateAllowed[1] = new int[]{ 1, 0, 1, 1, 1 };  //throw
		stateAllowed[2] = new int[]{ 1, 1, 0, 1, 1 };  //hit
		stateAllowed[3] = new int[]{ 0, 0, 0, 0, 0 };  //popTart
		stateAllowed[4] = new int[]{ 0, 0, 0, 0, 0 };  //fall
		
		//specs
		partType = new int[]{ hullType, tireType, accessoryType };
		partLevel = _partLevel;
		colour = _colour;
		
		//construct
		vehicle = _vehicle;
		
		// Every stat but the last is shifted down by 50, so 50 becomes neutral.
		int[] stats = SCR_main.GetStats(hullType, tireType, accessoryType, partLevel);
		
		i = 0;
		for(; i < stats.Length - 1; i++) stats[i] -= 50; //height doesn't count

		// Example: a speed stat of 70 gives stats[0] = 20 and a top speed of 55 + 3 = 58. Reverse
		// is capped at -0.4 of that.
		speedMaxDefault = 55 + stats[0] * 0.15f;
		speedMax[0] = speedMaxDefault;
		speedMax[1] = speedMax[0] * -0.4f;
		
		// Example: stats[1] = 10 gives acc = 42, and the four tiers are 42, 21, 4.2 and 0.84.
		float acc = 39 + stats[1] * 0.3f;
		acceleration = new float[] {
			acc, acc * 0.5f, acc * 0.1f, acc * 0.02f
		};
		// Example: stats[2] = 0 gives 68 degrees per second of turning at full input before drift
		// and item bonuses.
		handling = 68 + stats[2] * 0.4f;
		handlingFinal = handling;
		
		// Example: stats[3] = 20 gives a multiplier of 1.25, so the nitro speed of 25 becomes
		// 31.25.
		float boostMult = 1 + stats[3] * 0.0125f;
		i = 0;
		for(; i < boostSpeedArray.Length; i++) boostSpeedArray[i] = boostSpeedArray[i] * boostMult;

		hitRadius = vs.hitRadius;
		
		// Vehicles with tracks get a third slot, replacing the two-slot arrays.
		if(vs.tracksOn) {
			mesh = new Renderer[3];
			tex = new Texture[3];
		}
		
		//hull
		Transform hull = vehicle.transform.Find("hull");
		mesh[0] = hull.transform.Find("MESH_hull").gameObject.GetComponent<Renderer>();
		tex[0] = vs.tex[colour];
		
		//tires
		Transform tires = vehicle.transform.Find("tires");
		mesh[1] = tires.transform.Find("MESH_tires").gameObject.GetComponent<Renderer>();
		tex[1] = SCR_main.tireTex[tireType];
		
		if(vs.tracksOn) {
			tex[2] = vs.tracksTex;
			mesh[2] = hull.transform.Find("MESH_tracks").GetComponent<Renderer>();
			mesh[2].material.mainTexture = tex[2];
		}
		
		i = 0;
		// Covers every slot, the tracks included.
		for(; i < mesh.Length; i++) mesh[i].material.mainTexture = tex[i];
		
		//character
		if (vehicle.transform.Find("character"))
		{
			character = vehicle.transform.Find("character").GetComponent<SCR_character>();
			character.StartUp(0, this);
		}

		
		//hull bones
		if(vs.axlesOn){
			// The front wheels are parented to these axles below, so rotating an axle in
			// UpdateWheels steers its wheel.
			axle = new Transform[] { 
				hull.transform.Find("BONE_axle_L"), 
				hull.transform.Find("BONE_axle_R") 
			};
			axleRotDefault = new Vector3[axle.Length];
			i = 0;
			for(; i < axleRotDefault.Length; i++) axleRotDefault[i] = axle[i].transform.localEulerAngles;
		}
		
		//tire bones
		wheel = new Transform[4];
		i = 0;
		for(; i < wheel.Length; i++){
			// Bones are named BONE_0 to BONE_3. Wheels 0 and 1 are the front pair.
			wheel[i] = tires.transform.Find("BONE_" + i.ToString());
			
			wheel[i].transform.localPosition = vs.tireOffset[i];
			float wScale = vs.tireScale[i];
			wheel[i].transform.localScale = new Vector3(wScale, wScale, wScale);
		}
			
		Transform[] frontWheels = new Transform[]{wheel[0].transform, wheel[1].transform};
		i = 0;
		for(; i < frontWheels.Length; i++) {
			if(vs.axlesOn) frontWheels[i].parent = axle[i].transform;
			else frontWheels[i].parent = hull.transform;
		}
		
		i = 0;
		wheelRotDefault = new Vector3[wheel.Length];
		for(; i < wheel.Length; i++) wheelRotDefault[i] = wheel[i].transform.localEulerAngles;
		wheelRotDir = new int[]{ -1, 1, -1, 1 };
		
		//drift sparks
		GameObject driftSparkO = Instantiate(SCR_main.driftSparkObj, Vector3.zero, Quaternion.identity) as GameObject;
		driftSparkO.GetComponent<Renderer>().material.mainTexture = SCR_main.driftSparkTex;
		
		driftSparkO.transform.parent = vehicle.transform;
		driftSparkO.transform.localEulerAngles = new Vector3(-70f, 0, 0);
		
		GameObject driftDustObject = Instantiate(SCR_main.driftDustObj, Vector3.zero, Quaternion.identity) as GameObject;
		driftDustObject.transform.parent = vehicle.transform;
		driftDustObject.transform.localEulerAngles = Vector3.zero;
		// Puts the dust at the z of the last wheel bone.
		driftDustObject.transform.localPosition = new Vector3(
			0, 0,
			wheel[wheel.Length - 1].transform.localPosition.z
		);
		driftDust = driftDustObject.GetComponent<ParticleEmitter>();
		SND_drift = driftDustObject.GetComponent<SCR_sound>();
		
		Transform engineBone = hull.transform.Find("BONE_base/BONE_engine");
		boneBase = hull.transform.Find("BONE_base");
		// The engine component is added at runtime, and SetDriftDust below needs both it and
		// boneBase already set.
		engineBone.gameObject.AddComponent<SCR_engine>();
		engine = engineBone.transform.GetComponent<SCR_engine>();
		engine.StartUp(vs, driftSparkO);

		SetDriftDust();
		
		//steering wheel
		steeringWheel = boneBase.transform.Find("BONE_steeringWheel");
		
		// The character rides on boneBase, so the shake in UpdateShake moves it as well.
		if(character) character.transform.parent = boneBase.transform;
		steeringWheelRotDefault = steeringWheel.transform.localEulerAngles;
		
		//accessory
		AddAccessory(accessoryType, partType[0], partLevel[2]);
		
		// Starts the smoothed rotation at the current rotation so the first Slerp does not swing
		// from identity.
		rot = transform.rotation;
	}
	
	/// <summary>
	/// Uses the engine's exhaust bone, or the popTart's "popTart" child while it is on.
	/// engine.SetFlame returns a scale that widens the drift dust along x.
	/// </summary>
	public void SetDriftDust() {
		Transform baseExhaust = boneBase.transform.Find("BONE_engine/BONE_exhaust");
		if(popTartOn) baseExhaust = popTart.transform.Find("popTart");
		
		float flameScale = engine.SetFlame(partType[0], popTartOn, baseExhaust);
		driftDust.transform.localScale = new Vector3(flameScale, 1, 1);
	}

	/// <summary>
	/// Sets a fixed display rotation and starts following the icon.
	/// </summary>
	public void AttachToIcon(SCR_icon _iconParent){
		iconParent = _iconParent;
		vehicle.transform.rotation = Quaternion.Euler(311.8f, 118.3f, 52.3f);
		
		StartCoroutine("FollowIcon");
	}
	
	/// <summary>
	/// Type 0 means no accessory.
	/// </summary>
	private void AddAccessory(int type, int hullType, int level){
		if(type > 0) {
			GameObject accessoryObj = Instantiate(SCR_main.accessoryObj[type], transform.position, transform.rotation) as GameObject;
			accessory = accessoryObj.GetComponent<SCR_accessory>();
			accessory.StartUp(this, hullType, level);
		}
	}
	
	/// <summary>
	/// Each frame, holds the body 5 units above the icon at twice the icon's scale[0]. Once the
	/// icon is gone, it stops and removes both objects.
	/// </summary>
	IEnumerator FollowIcon(){
		while(true){
			if(iconParent) {
				vehicle.transform.position = iconParent.gameObject.transform.position + Vector3.up * 5f;
				float vScale = 2 * iconParent.scale[0];
				vehicle.transform.localScale = new Vector3(vScale, vScale, vScale);
			}
			else {
				StopCoroutine("FollowIcon");
				Remove();
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Must follow StartUp. It needs a "navHolder" object and an object tagged "GameController".
	/// Afterwards the vehicle has a trigger sphere, an item handler, a rigidbody and a pathfinder,
	/// all of which Update and Fixed use.
	/// </summary>
	public void StartUpRace(int _id) {
		int i = 0;
		id = _id;
		futurePos = transform.position;		
		if(SCR_main.raceMode == SCR_main.RACEMODE_GRANDPRIX) gpPlace = SCR_main.gpPlace[id];
		
		SND_engine = new SCR_sound[2];
		i = 0;
		for(; i < 2; i++){
			GameObject engineSnd = Instantiate(SCR_soundControl.SND_engine[i], Vector3.zero, Quaternion.identity) as GameObject;
			engineSnd.transform.parent = engine.transform;
			engineSnd.transform.localPosition = Vector3.zero;
			SND_engine[i] = engineSnd.GetComponent<SCR_sound>();
		}
		
		GameObject navHolder = GameObject.Find("navHolder");
		
		vehicle.gameObject.name = id.ToString() + " vehicleBody";
		gameObject.name = id.ToString() + " vehicle";
		
		racing = true;
		boostType = -1;
		stage = GameObject.FindWithTag("GameController").GetComponent<SCR_stage>();
		
		rotDir = new GameObject(id.ToString() + " rotDir");
		driftDir = new GameObject(id.ToString() + " driftDir");
		driftDir.transform.rotation = transform.rotation;
		rotDir.transform.rotation = transform.rotation;
		rotDir.transform.parent = navHolder.transform;
		driftDir.transform.parent = navHolder.transform;

		gameObject.AddComponent<SphereCollider>();
		GetComponent<SphereCollider>().radius = hitRadius;
		GetComponent<SphereCollider>().isTrigger = true;
		
		gameObject.AddComponent<SCR_itemHandler>();
		itemHandler = GetComponent<SCR_itemHandler>();
		itemHandler.StartUp();
		
		// The body is kinematic without gravity, so motion comes only from MovePosition in Fixed
		// and gravity from ySpeed.
		gameObject.AddComponent<Rigidbody>();
		rb = GetComponent<Rigidbody>();
		rb.freezeRotation = true;
		rb.mass = 0.5f;
		rb.angularDrag = Mathf.Infinity;
		drag = rbDrag;
		rb.isKinematic = true;
		rb.useGravity = false;
		rb.interpolation = RigidbodyInterpolation.Interpolate;
		
		gameObject.AddComponent<SCR_pathfinder>();
		pathfinder = GetComponent<SCR_pathfinder>();
		pathfinder.NewPath(0);
		
		gameObject.layer = 10;
		SetupSound();
		
	}
	
	/// <summary>
	/// Expects an SCR_playerControl already on this object. camDir is then turned by
	/// UpdateMovement.
	/// </summary>
	public void StartUpPlayer(int _id){
		pControl = GetComponent<SCR_playerControl>();
		
		camDir = new GameObject(_id.ToString() + " camDir");
		GameObject navHolder = GameObject.Find("navHolder");
		camDir.transform.parent = navHolder.transform;
		
		GameObject vehicleTracker = Resources.Load("Objects/Vehicle/PlayerVehicleTracker", typeof(GameObject)) as GameObject;
		GameObject vTracker = Instantiate(vehicleTracker) as GameObject;
		vTracker.transform.parent = vehicle;
	}
	
	/// <summary>
	/// Opponents drift at a smaller travel offset and start drifting at 0.95 turn input instead of
	/// 0.997. They emit no dust.
	/// </summary>
	public void StartUpOpponent(){
		driftAngle[0] = -25f;
		driftCondition[1] = 0.95f;
		opponent = GetComponent<SCR_opponent>();
		driftDustOn = false;
	}
	
	/// <summary>
	/// com picks a layer from menuLayers, so only 0 to 2 are valid.
	/// </summary>
	public void StartUpMenu( int com ) {
		isMenu = true;
		int[] menuLayers = { 12, 11, 0 };
		for(int i = 0; i < mesh.Length; i++) mesh[i].gameObject.layer = menuLayers[com];
		
		if(accessory) accessory.mesh.gameObject.layer = menuLayers[com];
	} 
	
	/// <summary>
	/// The land sound follows the visual body. The other sounds follow this object.
	/// </summary>
	void SetupSound() {
		GameObject SND_bashO = Instantiate(SCR_soundControl.SND_bash, transform.position, transform.rotation) as GameObject;
		SND_bashO.transform.parent = transform;
		SND_bash = SND_bashO.GetComponent<SCR_sound>();

		GameObject SND_landO = Instantiate(SCR_soundControl.SND_land, transform.position, transform.rotation) as GameObject;
		SND_landO.transform.parent = vehicle.transform;
		SND_land = SND_landO.GetComponent<SCR_sound>();
		
		GameObject SND_impactO = Instantiate(SCR_soundControl.SND_impact, transform.position, transform.rotation) as GameObject;
		SND_impactO.transform.parent = transform;
		SND_impact = SND_impactO.GetComponent<SCR_sound>();
		
		GameObject SND_jumpO = Instantiate(SCR_soundControl.SND_jump, transform.position, transform.rotation) as GameObject;
		SND_jumpO.transform.parent = transform;
		SND_jump = SND_jumpO.GetComponent<SCR_sound>();
		
		GameObject SND_itemO = Instantiate(SCR_soundControl.SND_item, transform.position, transform.rotation) as GameObject;
		SND_itemO.transform.parent = transform;
		SND_item = SND_itemO.GetComponent<SCR_sound>();
		
		GameObject SND_bashVehicleO = Instantiate(SCR_soundControl.SND_bashVehicle, transform.position, transform.rotation) as GameObject;
		SND_bashVehicleO.transform.parent = transform;
		SND_bashVehicle = SND_bashVehicleO.GetComponent<SCR_soundStack>();
	}

	/// <summary>
	/// The order matters. Speed and drift update before DriftCheck reads them, rotDir is built from
	/// the drift and vertical speed before rot is smoothed, and the body is placed after
	/// UpdateMovement. Menu vehicles only update the engine.
	/// </summary>
	void Update () {
		if(!isMenu){
			// At 60 frames per second the factor is about 0.133, so each frame closes about 13% of
			// the gap to the input.
			turnDir[0] = Mathf.Lerp(turnDir[0], turnDir[1], Time.deltaTime * 8f);
			character.anim.SetFloat("dirX", turnDir[0]);
			
			UpdateSpeed();
			UpdateDrift();
			
			if(grounded) DriftCheck();
			
			if(fallCounter > 0) UpdateFall();
			if(invulnerable > 0) UpdateInvulnerable();
			// After BoostStop the strength takes about 0.74 seconds (1 / 1.35) to fade to 0, and
			// only then is boostType cleared.
			if(boostSpeed[0] != boostSpeed[1]){
				boostSpeed[0] = Mathf.MoveTowards(boostSpeed[0], boostSpeed[1], Time.deltaTime * 1.35f);
				if(boostSpeed[0] == 0 && boostSpeed[1] == 0) boostType = -1;
			}
			if(shakeOn && Time.timeScale > 0)	UpdateShake();
			if(boostCounter > 0)	UpdateBoost();
			
			UpdateWheels();
			
			rotDir.transform.rotation = transform.rotation;
			rotDir.transform.Rotate(transform.up * driftRotOffset[0] * turnDir[0] * driftAngle[1]);
			// Pitches the body by -1.1 degrees per unit of vertical speed. Example: ySpeed 10
			// gives -11 degrees.
			rotDir.transform.Rotate(Vector3.right * ySpeed[0] * -1.1f);
			
			rot = Quaternion.Slerp(rot, rotDir.transform.rotation, Time.deltaTime * 8f);
			
			UpdateDriveSpeedMult();
			UpdateMovement();
			
			vehicle.transform.position = transform.position;
			vehicle.transform.rotation = rot;
			// Adds the hit spin, then a lean of 11.25 degrees at full turn, then a roll of 28
			// degrees while the popTart is on.
			vehicle.transform.Rotate(Vector3.up * spinOffset[0]);
			vehicle.transform.Rotate(Vector3.up * (turnDir[0] * 11.25f));
			if(popTartOn)vehicle.transform.Rotate(Vector3.forward * turnDir[0] * -28f);
			
			if(popTart){
				popTart.transform.position = vehicle.transform.position;
				popTart.transform.rotation = vehicle.transform.rotation;
			}
			
			character.transform.localPosition = characterOffset;
			character.UpdateItemPos();
			
			// Falls once the pathfinder reports a side distance of 0.9 or more in either direction
			// while on the ground.
			if(grounded && Mathf.Abs(pathfinder.sideDist) >= 0.9f)	StartFall();
			
			UpdateState();
		}
		engine.UpdateEngine();
	}
	
	/// <summary>
	/// Example: a full right turn in a full drift gives a travel heading of rotX - 38.5 degrees,
	/// while the camera turns -19.25 degrees.
	/// </summary>
	void UpdateMovement( ) {
		transform.rotation = Quaternion.Euler(new Vector3(0f, rotX, 0f));
		driftDir.transform.rotation = Quaternion.Euler(new Vector3(0f, rotX + turnDir[0] * driftTotal[0] * driftAngle[0], 0f));
		if(pControl) camDir.transform.rotation = Quaternion.Euler(new Vector3(0f, rotX + turnDir[0] * driftTotal[0] * driftAngle[0] * 0.5f, 0f));
		
		boostExtra = 0;
		// Example: a nitro (type 3) with a boost multiplier of 1 at full strength adds 25 speed.
		if(boostType >= 0) boostExtra = boostSpeed[0] * boostSpeedArray[boostType];
		// Example: engineSpeed 58 with no drift, no boost and a multiplier of 1 gives 1.566. The
		// pitch never goes below 0.45.
		float engPitch = (engineSpeed * 0.027f - driftTotal[0] * 0.0875f + boostExtra * 0.0165f + driveSpeedMult[0] * 0.3f - 0.3f);
		if(engPitch < 0.45f) engPitch = 0.45f;
		SND_engine[1].pitch[1] = engPitch;
	}

	void FixedUpdate(){
		if(!isMenu) Fixed();
	}
	
	/// <summary>
	/// Velocity eases toward its target at the drag rate, vertical speed is added on top, and the
	/// result is checked against vehicles, then walls, then ground. Ground is only checked while
	/// not rising, so a jump pad launch is not snapped back down.
	/// </summary>
	void Fixed(){
		Vector3 targetVelocity = 
			driftDir.transform.forward * driveSpeed + transform.forward * boostExtra;
		
		velocity = Vector3.Lerp(velocity, targetVelocity, Time.deltaTime * drag);
		velMag = velocity.magnitude;
		
		futurePos += (Vector3.up * ySpeed[0] + velocity) * Time.deltaTime;
		
		CalculateProgress();
		
		if(state < 4 && !falling) DetectVehicle();
		DetectEdge();
		if(ySpeed[0] <= 0) DetectSurface();
		
		rb.MovePosition(futurePos);
	}
	
	/// <summary>
	/// Everything below runs only while airborne. Dropping below the stage fall level starts a fall
	/// (and a sink if the stage has water). Gravity moves ySpeed toward -30 at 22 per second.
	/// Sinking changes that to -4.5 at 66 per second. A glide wing holds the target at -8 and adds
	/// its speed bonus.
	/// </summary>
	void UpdateSpeed(){
		if(!grounded){
			if(transform.position.y < SCR_stage.fallLevel && !falling){
				if(SCR_stage.waterOn) StartSink();
				
				StartFall();
				
				if(pControl)	{
					pControl.Fallen(0);
					
					if(stage.firstPlay)	stage.firstPlay.FallMessage();
				}
			}
			
		float ySpeedTarget = ySpeed[1];
		float ySpeedRate = ySpeed[2];
		
		if(sinking){
			ySpeedTarget *= 0.15f;
			ySpeedRate *= 3f;
		}
		
		if(glideWingLevel > 0 && !resetting){
			ySpeedTarget = -8f;
			driveSpeedMult[2] = glideWingSpeedMult[glideWingLevel - 1];
		}
		ySpeed[0] = Mathf.MoveTowards(ySpeed[0], ySpeedTarget, Time.deltaTime * ySpeedRate);
		}
	}
	
	/// <summary>
	/// Off road the multiplier drops to 0.55 unless boosting or on the popTart. Easing at 1 per
	/// second means leaving the road takes 0.45 seconds to slow fully.
	/// </summary>
	void UpdateDriveSpeedMult(){
		if(onRoad || popTartOn){
			driveSpeedMult[1] = 1f;
		} else {
			if(boostCounter == 0)	{
				driveSpeedMult[1] = 0.55f;
			} else {
				driveSpeedMult[1] = 1f;
			}
		}
		driveSpeedMult[0] = Mathf.MoveTowards(driveSpeedMult[0], driveSpeedMult[1] + driveSpeedMult[2] + driveSpeedMult[3], Time.deltaTime * 1f);
	}
	
	/// <summary>
	/// Called by the controllers. Example: handlingFinal 68 at full input and 60 frames per second
	/// turns about 1.13 degrees per frame, or 0.4 in the air without a glide wing.
	/// </summary>
	public void UpdateTurning(){
		if(grounded || popTartOn) 	rotX = AddRot(rotX, turnDir[0] * handlingFinal * Time.deltaTime);
		else	rotX = AddRot(rotX, turnDir[0] * handlingFinal * airTurnMult * Time.deltaTime);
	}
	
	/// <summary>
	/// Wraps only once. Example: 359 + 3 gives 2. A step of 360 or more in one call leaves the
	/// value outside [0, 360).
	/// </summary>
	private float AddRot(float r, float extraRot){
		r += extraRot;
	
		if(r >= 360) r -= 360;
		else if(r < 0) r += 360;
		
		return r;
	}
	
	public void SetRot(float newRot){
		rotX = newRot;
	}
	
	/// <summary>
	/// Runs only on the ground. A drift starts above 0.6 of top speed with nearly full steer. It
	/// ends on slowing down, or when the steer returns within ±0.5, which releases a boost one
	/// below driftState: state 1 gives mush1 and state 2 gives mush2.
	/// </summary>
	private void DriftCheck(){
		if(!drifting && driveSpeedDecimal >= driftCondition[0]){
			if(turnDir[0] >= driftCondition[1] || turnDir[0] <= -driftCondition[1]){
				DriftOn(true);
			}
		} else if(drifting) {
			if(driveSpeedDecimal < driftCondition[0]){
				DriftOn(false);
				
			} else {
					if((turnDir[0] > -0.5f) && (turnDir[0] < 0.5f)) {
						// Read before DriftOn(false) resets driftState to 0.
						int lastDriftState = (driftState - 1);
						DriftOn(false);
						if(lastDriftState >= 0) BoostStart(lastDriftState);
					}
			}
		}
	}
	
	/// <summary>
	/// Turning off also clears the counter and state, so the next drift must charge from zero.
	/// </summary>
	public void DriftOn(bool com){
		drifting = com;
		if(driftDustOn) driftDust.emit = drifting;
		if(drifting){
			driftTotal[1] = 1f;
			driftRotOffset = new float[]{0, 1};
			SND_drift.vol[1] = 1f;
			SND_drift.pitch[1] = 1f;
		} else {
			driftTotal[1] = 0;
			driftRotOffset = new float[] {0, 0};
			driftCounter[0] = 0;
			driftState = 0;
			engine.KillSpark();
			SND_drift.vol[1] = 0f;
			SND_drift.pitch[1] = 1f;
		}
	}
	
	/// <summary>
	/// The charge counter runs only while drifting without a boost. Example: handling 68 with no
	/// items, no boost and a rubber band of 1 gives base 68, and a full drift raises it by 15% to
	/// 78.2.
	/// </summary>
	void UpdateDrift(){
		driftTotal[0] = Mathf.MoveTowards(driftTotal[0], driftTotal[1], Time.deltaTime * 4f);
		driftRotOffset[0] = Mathf.Lerp(driftRotOffset[0], driftRotOffset[1], Time.deltaTime * driftTotal[0]);
		
		if(drifting && boostCounter == 0){
			driftCounter[0] += Time.deltaTime;
			if(driftState == 0 && driftCounter[0] > driftCounter[1]){
				engine.FlareUp(0);
				SND_drift.pitch[1] = 1.1f;
				driftState = 1;
			} else if (driftState == 1 && driftCounter[0] > driftCounter[2]){
				engine.FlareUp(1);
				SND_drift.pitch[1] = 1.2f;
				driftState = 2;
			}
		}
		
		float baseHandling = handling * rubberBandMult * (1 + driveSpeedMult[2] + driveSpeedMult[3]) + boostExtra * 0.7f;
		handlingFinal = baseHandling + baseHandling * driftTotal[0] * 0.15f;
		
		if(driftDustOn){
			// Dust is blown backward along the travel heading at 6 units per second, eased to
			// avoid jumps.
			driftDustDir[1] = driftDir.transform.forward * -6f;
			driftDustDir[0] = Vector3.Lerp(driftDustDir[0], driftDustDir[1], Time.deltaTime * 7f);
			driftDust.worldVelocity = driftDustDir[0];
		}
	}
	
	public void BoostStart(int com){
		// A new boost replaces the current one when it is stronger or the current boost has begun
		// to fade. Otherwise it adds its duration to the time already left.
		if(boostType < com || boostSpeed[0] < 1){
			boostType = com;
			boostSpeed = new float[]{ 1, 1 };
			boostCounter = boostDuration[com];
			
			engine.Boost(com);
			
			if(com >= 2)
			{
				if (pControl) pControl.BoostOn(true);
				engineSpeed = speedMax[0];
				character.SND_voice.Play(SCR_character.VOICE_BOOST);
			}
			else
			{
				character.SND_voice.Play(SCR_character.VOICE_BOOSTMINI);
			}
		} else { 
			// Example: mush1 during an active mush1 at full strength fails both tests, so it adds
			// 0.45 seconds instead of restarting.
			boostCounter += boostDuration[com];
		}
	}
	
	/// <summary>
	/// Only clears the target. Update then fades boostSpeed[0] and resets boostType once it reaches
	/// 0.
	/// </summary>
	void BoostStop() {
		if(itemHandler.nitroOn){
			itemHandler.nitroOn = false;
			if(nitroFlame) {
				nitroFlame.GetComponent<SCR_sound>().vol[1] = 0;
				nitroFlame.Kill();
			}
		}
		
		boostCounter = 0;
		boostSpeed[1] = 0f;
		
		engine.KillFlame();
		if(pControl) pControl.BoostOn(false);
	}
	
	/// <summary>
	/// Counts boost time down in seconds and stops the boost at 0.
	/// </summary>
	void UpdateBoost(){
		boostCounter = Mathf.MoveTowards(boostCounter, 0, Time.deltaTime);
		if(boostCounter == 0) BoostStop();
	}
	
	/// <summary>
	/// Each frame the wheels, axles and steering wheel are reset to their default angles before
	/// rotating, so the rotations never accumulate. Wheel spin targets -30 degrees per second per
	/// unit of engineSpeed, and 0 in the air. Track texture offset moves 0.01 per degree of spin
	/// and wraps within [0, 1).
	/// </summary>
	void UpdateWheels(){
		int i = 0;
		float wheelTarg = 0;
		
		if(grounded)	wheelTarg = engineSpeed * -30f;
		
		wheelRotSpeed = Mathf.Lerp(wheelRotSpeed, wheelTarg, Time.deltaTime * drag);
		wheelRot += wheelRotSpeed * Time.deltaTime;
		
		if(wheelRot >= 360) wheelRot -= 360;
		if(wheelRot < 0) wheelRot += 360;
		
		i = 0;
		for(; i < wheel.Length; i++) {
			wheel[i].transform.localEulerAngles = wheelRotDefault[i];
			wheel[i].transform.Rotate(Vector3.right * wheelRotDir[i] * wheelRot);
		}
		
		if(vs.axlesOn){
			i = 0;
			for(; i < axle.Length; i++) {
				axle[i].transform.localEulerAngles = axleRotDefault[i];
				axle[i].transform.Rotate(Vector3.forward * (turnDir[0] * axleRotMult));
			}
		}
		
		if(vs.tracksOn){
			trackOffset += wheelRotSpeed * Time.deltaTime * 0.01f;
			if(trackOffset >= 1) trackOffset -= 1f;
			if(trackOffset < 0) trackOffset += 1f;
			mesh[2].material.SetTextureOffset("_MainTex", new Vector2(trackOffset, 0));
		}
		
		steeringWheel.transform.localEulerAngles = steeringWheelRotDefault;
		steeringWheel.transform.Rotate(Vector3.forward * turnDir[0] * 20);
	}
	
	/// <summary>
	/// com 0 coasts, 1 accelerates and 2 reverses. Throttle changes only happen on the ground.
	/// </summary>
	public void InputSpeed(int com){
		if(grounded) {
			if(controlOn == 0) com = 0;
			if(com == 0){
				engineSpeed = Mathf.MoveTowards(
					engineSpeed,
					0,
					acceleration[0] * Time.deltaTime
				);
			}
			
			if(com == 1){
				
				int accelIndex = 0;
				float speedRatio = engineSpeed / speedMax[0];

				// Example: with speedMax 58, engineSpeed 50 gives a ratio of 0.862, so tier 2 (a
				// tenth of base acceleration) is used.
				if(speedRatio >= 0.6f) {
					accelIndex = 1;
					if(speedRatio >= 0.8f) {
						accelIndex = 2;
						if(speedRatio >= 0.925f) {
							accelIndex = 3;
						}
					}
				}
				
				engineSpeed = Mathf.MoveTowards(
					engineSpeed,
					speedMax[0],
					acceleration[accelIndex] * Time.deltaTime
				);
			}
			
			// Reverse pulls toward -0.4 of top speed at twice the base rate.
			if(com == 2){ //reverse
				engineSpeed = Mathf.MoveTowards(
					engineSpeed,
					speedMax[1],
					acceleration[0] * 2f * Time.deltaTime
				);
			}
			
			driveSpeed = engineSpeed * driveSpeedMult[0];
			driveSpeedDecimal = driveSpeed / speedMax[0];
			
			// Crossfades between the idle and running engine sounds by target volume, and mutes
			// both on the popTart.
			if(!popTartOn){
				if(engineSpeed == 0) {
					SND_engine[0].vol[1] = 1;
					SND_engine[1].vol[1] = 0;
				} else {
					SND_engine[0].vol[1] = 0;
					SND_engine[1].vol[1] = 1;
				}
			} else {
				SND_engine[0].vol[1] = 0;
				SND_engine[1].vol[1] = 0;
			}
		}
			
		// Runs even in the air, so without full control the car coasts with no drive.
		if(controlOn < 2) {
			driveSpeedDecimal = 0;
			driveSpeed = 0;
		}
	}
	
	public void InputDir(float newDir){
		if(controlOn == 2) turnDir[1] = newDir;
		else turnDir[1] = 0;
	}
	
	/// <summary>
	/// Landing faster than 5.5 downward spawns an impact and a sound. The shake is 0.05 per unit of
	/// vertical speed (-30 gives -1.5, which NewShake clamps to 1). A pending reset ends here by
	/// restoring full control. Leaving the ground cancels any drift.
	/// </summary>
	void SetGrounded(bool com){
		grounded = com;
		
		if(grounded){
			if(ySpeed[0] < -5.5f){
				GameObject groundImpact = Instantiate(SCR_main.groundImpactObj, transform.position, Quaternion.identity) as GameObject;
				groundImpact.transform.parent = transform;
				
				SND_land.Play(0);
			}
			
			NewShake(ySpeed[0] * 0.05f);
			
			if(glideWingLevel > 0) driveSpeedMult[2] = 0;
			
			if(resetting){
				if(pControl) pControl.Fallen(2);
				if(dashWing) dashWing.TimerOn(true);
				
				controlOn = 2;
				resetting = false;
			}

			ySpeed[0] = 0;
		}else{
			DriftOn(false);
		}
		
		if(opponent) opponent.SetGrounded(com);
	}
	
	/// <summary>
	/// Casts down from 0.5 above futurePos over 0.8 units, trying the road layer first and offroad
	/// only if that missed. On a hit, the height snaps to 0.05 above the hit point.
	/// </summary>
	private void DetectSurface(){
		Ray ray;
		RaycastHit hit = new RaycastHit();
		
		float rayStartHeight = 0.5f;
		float rayLength = rayStartHeight + 0.25f + groundOffset;
		int surfType = -1;

		for(int i = 0; i < 2; i++){
			if(surfType == -1)
			{
				ray = new Ray(futurePos + Vector3.up * rayStartHeight, -Vector3.up);
				if(Physics.Raycast(ray, out hit, rayLength, layerMask[i])) surfType = i;
			}
		}
		
		if(surfType >= 0){
			if(!grounded) SetGrounded(true);
			
			if(surfType == 0) onRoad = true;
			else onRoad = false;
			
			futurePos = new Vector3(futurePos.x, hit.point.y + groundOffset, futurePos.z);
		} else  {
			if(grounded) {
				SetGrounded(false);
				onRoad = true;
			}
		}
	}
	
	/// <summary>
	/// Casts from hitRadius behind the car along its motion for 2 × hitRadius against the offRoad
	/// layer. On a hit, the car is placed hitRadius short of the hit point, and its flattened
	/// reflected direction keeps the old speed magnitude.
	/// </summary>
	private void DetectEdge(){
		Ray ray;
		RaycastHit hit;
		
		Vector3 moveDir = velocity.normalized;
		if(moveDir.sqrMagnitude > 0)
		{
			ray = new Ray(futurePos + (Vector3.up * 0.1f) + (moveDir * -hitRadius), moveDir);
			if(Physics.Raycast(ray, out hit, hitRadius * 2, layerMask[1])) {
				Vector3 newPos = hit.point - (moveDir * hitRadius);
				
				futurePos = new Vector3(newPos.x, futurePos.y, newPos.z);
				Vector3 relDir = Vector3.Reflect(velocity * 0.3f, hit.normal);
				relDir = new Vector3(relDir.x, 0, relDir.z);
				relDir = relDir.normalized;

				velocity = relDir * velMag;
				
				float wallAngle = Vector3.Angle(rotDir.transform.forward, hit.normal);
				if(wallAngle < 0) wallAngle *= -1;
				
				// headOn maps the wall angle to 0..1. Hitting the wall head-on (0 or 180 degrees)
				// gives 1 and grazing it (90 degrees) gives 0. Example: 180 * 0.00555 = 1, then (1
				// - 0.5) * 2 = 1, so speed is kept at 1 - 0.6 = 0.4 of its value.
				float headOn = ((wallAngle * 0.00555f) - 0.5f) * 2; if(headOn < 0) headOn *= -1;
				float speedKept = 1f - headOn * 0.6f;
				driveSpeed *= speedKept;
				engineSpeed *= speedKept;

				// Example: velMag 40 head-on gives 40 × 0.025 × 1.35 = 1.35, which is above 0.15,
				// so a bash plays (clamped to 1.25). A roll of 60 to 99 (a 40% chance) also plays
				// a voice line.
				float bashStrength = velMag * 0.025f * (headOn + 0.35f);
				if(bashStrength > 0.15f) {
					CreateBash(0, -hit.normal, bashStrength);
					int voiceRoll = Random.Range(0, 100);
					if(voiceRoll >= 60) character.SND_voice.Play(SCR_character.VOICE_BUMP);
				}
			}
		}
	}
	
	/// <summary>
	/// Pads act only for a grounded, non-falling car outside the fall state. A jump pad sets the
	/// heading to the pad's yaw and launches at its jump power. A boost pad starts boost type 2.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(!falling && grounded && state < 4){
			if(col.gameObject.tag == "JumpPad"){
				rotX = col.gameObject.transform.localEulerAngles.y;
				
				SetGrounded(false);
				ySpeed[0] = col.gameObject.GetComponent<SCR_jumpPad>().jumpPower;

				SND_jump.Play(0);
			}
			if(col.gameObject.tag == "BoostPad") BoostStart(2);
		}
	}
	
	/// <summary>
	/// Only racers within 2.5 of progress and at heights within 0.2 are tested. This car is pushed
	/// back to touching distance unless the target is invulnerable, and the target is pushed by
	/// addDir unless its invulnerable value is 10 or more. With the popTart on (10), the contact
	/// also hits the target.
	/// </summary>
	void DetectVehicle(){
		int i = 0;
		for(; i < stage.vehicle.Length; i++){
			SCR_vehicle vTarget = stage.vehicle[i];
			
			//checkpoint conditions
			if(vTarget != this && 
				pathfinder.progress < (vTarget.pathfinder.progress + 2.5f) &&
				pathfinder.progress > (vTarget.pathfinder.progress - 2.5f))
			{
				float vDist = Vector3.Distance(futurePos, vTarget.futurePos);
				if(vDist < (hitRadius + vTarget.hitRadius)){
					
					//heigh check
					if(rb.transform.position.y < (vTarget.rb.transform.position.y + 0.2f)) {
						if(rb.transform.position.y > (vTarget.rb.transform.position.y - 0.2f)) {
							Vector3 targDir = (new Vector3(vTarget.futurePos.x, 0, vTarget.futurePos.z) -
							new Vector3(futurePos.x, 0, futurePos.z)).normalized;
							
							Vector3 newPos = vTarget.futurePos - targDir * (hitRadius + vTarget.hitRadius);
							// Example: velMag 40 gives an addDir magnitude of 14, so the bash
							// scale is 0.56.
							Vector3 addDir = targDir * velMag * 0.35f;
							
							float addDirMag = addDir.magnitude * 0.04f;
							
							if(addDirMag > 0.15f) CreateBash(1, targDir, addDirMag);
							
							if(vTarget.invulnerable == 0)
							{
								futurePos = new Vector3(newPos.x, futurePos.y, newPos.z);
								
								// Ranges from 0 for cars moving the same way to 2 for opposite
								// directions, so head-on contacts bounce hardest.
								Vector3 vDir = vTarget.velocity.normalized - velocity.normalized;
								float vDirMag = vDir.magnitude;
								
								Vector3 relDir = Vector3.Reflect(velocity, -targDir);
								
								relDir = new Vector3 (relDir.x, 0, relDir.z);
								relDir = relDir.normalized;
								
								velocity += relDir * velMag * vDirMag * 0.35f;
							}
							
							if((invulnerable == 0 || invulnerable == 10) && vTarget.invulnerable < 10) { 
								vTarget.velocity += addDir;
								
								if(invulnerable == 10) {
									popTart.Hit();
									vTarget.Hit(0, addDir);
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// com 0 plays the wall sound and 1 the vehicle sound. After clamping to [0.15, 1.25], the
	/// pitch falls from 1.19 to 0.97 as the bash grows.
	/// </summary>
	void CreateBash(int com, Vector3 colDir, float bashScale){
		bashScale = Mathf.Clamp(bashScale, 0.15f, 1.25f);

		Vector3 bashPos = futurePos + colDir * hitRadius;
		SCR_stage.CreateBash(transform, bashPos, -colDir, bashScale);
		
		float bashPitch = 1.22f - bashScale * 0.2f;
		
		if(com == 0) {
			SND_bash.vol = new float[]{ bashScale, bashScale };
			SND_bash.SetPitch(bashPitch);
			SND_bash.Play(0);
		}
		if(com == 1){
			SND_bashVehicle.sound[SND_bashVehicle.slot].vol = new float[]{ bashScale, bashScale };
			SND_bashVehicle.sound[SND_bashVehicle.slot].SetPitch(bashPitch);
			SND_bashVehicle.Play(0);
		}
	}
	
	/// <summary>
	/// An item or coin counts only when its Collect call returns true. Items need an active race
	/// without the popTart, and coins need a player controller.
	/// </summary>
	void OnTriggerStay(Collider col){
		if(col.gameObject.tag == "Item") {
			
			bool itemOn = col.gameObject.GetComponent<SCR_item>().Collect(velocity);
			
			if(itemOn && racing && !popTartOn) {
				character.GetComponent<SCR_flash>().Flash(4, 0);
				bool success = itemHandler.CollectItem(place);
				if(success) {
					SND_item.Play(1);
					
					if(IsPlayerVehicle)
					{
						var itemName = itemHandler.ItemName;
						var trackName = SCR_main.TrackName;

						MKEvent.TrackEvent(MKEvent.Race.Track(trackName).PowerUpPickedUp(itemName), vehicle.position);
						MKEvent.TrackEvent(MKEvent.Race.RaceType.PowerUpPickedUp(itemName), vehicle.position);
					}

					if (pControl && stage.firstPlay) stage.firstPlay.CreateMessage(SCR_firstPlay.MESSAGE_ITEM, SCR_firstPlay.MESSAGE_POS_UPPER);
				}
				else
				{
					SND_item.Play(0);
				}
				
			}
		}
		
		if(col.gameObject.tag == "WaffleBase") col.gameObject.GetComponent<SCR_waffle>().ActivateWaffle();
		
		// A waffle hits the car only while its fallFrame is above 0.
		if(col.gameObject.tag == "Waffle" && 
			col.gameObject.GetComponent<SCR_waffleCollider>().fallFrame > 0)
				Hit(0, Vector3.zero);
		
		if(pControl && col.gameObject.tag == "Coin" && racing){
			bool itemOn = col.gameObject.GetComponent<SCR_item>().Collect(velocity);
			
			if(itemOn) {
				stage.CollectCoin();
				
				if(IsPlayerVehicle)
				{
					MKEvent.TrackEvent(MKEvent.Race.CoinPickedUp, vehicle.position);
					MKEvent.TrackEvent(MKEvent.Race.RaceType.CoinPickedUp, vehicle.position);
					
					var trackName = SCR_main.TrackName;
					MKEvent.TrackEvent(MKEvent.Race.Track(trackName).CoinPickedUp, vehicle.position);
				}
				
				if (stage.firstPlay) {
					stage.firstPlay.CreateMessage(SCR_firstPlay.MESSAGE_COIN, SCR_firstPlay.MESSAGE_POS_UPPER);
				}
			}
		}
		
		if(state < 4 && !falling && grounded && col.gameObject.tag == "OutOfBounds") StartFall();
	}

	/// <summary>
	/// The falling flag makes this run once per fall. It ends any popTart, forces the fall state,
	/// drops the held item, removes control and stops any boost. After 1.1 seconds UpdateFall
	/// resets the car.
	/// </summary>
	void StartFall() {
		if(!falling) {
			if(popTartOn){
				PopTartFinish();
				popTart.Kill();
			}
			
			SetState(4, true);
			falling = true;
			fallCounter = 1.1f;
			itemHandler.DropItem();
			controlOn = 0;
			BoostStop();
			
			if(dashWing) dashWing.TimerOn(false);
			
			if(IsPlayerVehicle)
			{
				MKEvent.TrackEvent(MKEvent.Race.PlayerDied);
					
				var trackName = SCR_main.TrackName;

				MKEvent.TrackEvent(MKEvent.Race.Track(trackName).PlayerDied, vehicle.position);
				var playerLap = pathfinder.lap;
				MKEvent.TrackEvent(MKEvent.Race.Track(trackName).Lap(playerLap). PlayerDied, vehicle.position);
			}
		}
	}
	
	/// <summary>
	/// Update only calls this while the counter is above 0, so the reset happens once. Player cars
	/// leave the reset to their controller.
	/// </summary>
	void UpdateFall(){
		fallCounter = Mathf.MoveTowards(fallCounter, 0, Time.deltaTime);
		if(fallCounter == 0 ) {
			if(pControl) pControl.Fallen(1);
			else ResetPos();
		}
	}
	
	/// <summary>
	/// Drops the car resetY above the checkpoint of its current path and clears all motion.
	/// SetInvulnerable(0) grants full control, so controlOn is set back to 0 after it. SetGrounded
	/// restores control once the car lands. Returns the checkpoint's height.
	/// </summary>
	public float ResetPos(){
		resetting = true;
		int newCheck = SCR_stage.pathCheckPoint[pathfinder.path[0]];
		Vector3 posDest = SCR_stage.path[newCheck].transform.position;
		transform.position = posDest + Vector3.up * resetY;
		futurePos = transform.position; 
		
		velocity = Vector3.zero;
		
		rot = SCR_stage.path[newCheck].transform.rotation;
		transform.rotation = rot;
		rotDir.transform.rotation = rot;
		driftDir.transform.rotation = rot;
		rotX = transform.localEulerAngles.y;
		
		if(glideWingLevel > 0) driveSpeedMult[2] = 0;
		
		driveSpeed = 0;
		engineSpeed = 0;
		
		sinking = false;
		falling = false;
		
		SetInvulnerable(0);
		
		controlOn = 0;
		drag = rbDrag;
		
		pathfinder.ResetPos(newCheck);
		SetState(0, true);
		character.PlayAnimInstant(0); //idle
		
		return posDest.y;
	}
	
	void StartSink() {
		if(!sinking){
			sinking = true;
			
			SCR_stage.CreateSplash(transform.position, 0);
			
			// A higher lerp rate makes velocity meet its target sooner, so sideways motion dies
			// quickly in water.
			drag = 10f;
		}
	}
	
	/// <summary>
	/// Succeeds only in states 0 to 2. A leFaceFace with hp left absorbs the hit, and then false is
	/// returned. Only hitType 0 has an effect.
	/// </summary>
	public bool Hit(int hitType, Vector3 hitForce){
		bool isSuccess = false;
		if(state < 3) isSuccess = true;
		
		//leFaceFace
		if(leFaceFace && isSuccess && leFaceFace.hp > 0) {
			leFaceFace.Hit(false);
			if(pControl) {
				pControl.cam.Shake(0.225f);
			}
			isSuccess = false;
		}
		
		//standard hit
		if(isSuccess && hitType == 0){
			SND_impact.Play(0);
			
			SetInvulnerable(1);
			rb.AddForce(hitForce);
			
			if(IsPlayerVehicle) {
				MKEvent.TrackEvent(MKEvent.Race.PlayerWasHit, vehicle.position);
			}
		}
		
		return isSuccess;
	}
	
	/// <summary>
	/// 0 clears the spin and restores full control. 1 starts a spin of ±360 degrees in a random
	/// direction and removes control. Other values, such as 10, only set the value and reset the
	/// counter.
	/// </summary>
	private void SetInvulnerable(int com){
		invulnerable = com;
		iCounter = 0;
		
		if(com == 0) {
			SetState(0, true);
			spinOffset = new float[2];
			controlOn = 2;
		}
		if(com == 1){
			SetState(4, true);
			if(pControl) {
				pControl.cam.Shake(0.375f);
				if(stage.firstPlay) stage.firstPlay.ObstacleMessage();
			}
			character.GetComponent<SCR_flash>().Flash(5, 1);
			NewShake(1f);
			
			spinOffset[0] = 0;
			int r = Random.Range(0, 100);
			if(r >= 50) spinOffset[1] = 360f;
			else  spinOffset[1] = -360f;
			
			controlOn = 0;
		}
	}
	
	/// <summary>
	/// Phase 1 eases the spin for 1.25 seconds. An ease never lands exactly, so phase 2 moves to
	/// the target at 60 degrees per second before clearing. The value 10 has no branch and lasts
	/// until PopTartFinish.
	/// </summary>
	private void UpdateInvulnerable(){
		iCounter += Time.deltaTime;
		
		//hit
		if(invulnerable == 1){
			spinOffset[0] = Mathf.Lerp(spinOffset[0], spinOffset[1], Time.deltaTime * 2.6f);
			if(iCounter >= 1.25f) SetInvulnerable(2);
		}
		if(invulnerable == 2){
			spinOffset[0] = Mathf.MoveTowards(spinOffset[0], spinOffset[1], Time.deltaTime * 60f);
			if(spinOffset[0] == spinOffset[1]) SetInvulnerable(0);
		}
	}
	
	/// <summary>
	/// The sign becomes the starting direction and the magnitude is clamped to [0, 1].
	/// </summary>
	private void NewShake(float newForce){
		shakeForce = newForce;
		if(newForce >= 0) shakeDir = 1;
		else {
			shakeForce *= -1f;
			shakeDir = -1;
		}
		shakeForce = Mathf.Clamp(shakeForce, 0, 1);
		shakeOn = true;
	}
	
	/// <summary>
	/// The offset swings between -1 and +1 while the force decays by 0.24 per counterMult unit, so
	/// a force of 1 dies in about 4.2 units. The body bobs up to 0.085 × force.
	/// </summary>
	private void UpdateShake(){
		shakeOffset = Mathf.MoveTowards(shakeOffset, 1f * shakeDir, 5f * SCR_main.counterMult);
		if(shakeOffset == 1f * shakeDir) shakeDir *= -1f;
		
		shakeForce = Mathf.MoveTowards(
			shakeForce, 0,
			0.24f * SCR_main.counterMult
		);
		boneBase.transform.localPosition = new Vector3(
			0,
			shakeOffset * shakeForce * 0.085f,
			0
		);
		if(shakeForce == 0) shakeOn = false;
	}
	
	/// <summary>
	/// com 0 starts the engine and drift sounds. com 1 brings back the idle engine sound.
	/// </summary>
	public void NewEvent(int com){
		if(com == 0){ //start sound
			SND_engine[0].Play(0);
			SND_engine[1].Play(0);
			SND_drift.Play(0);
		}
		
		if(com == 1){ //finished sound
			SND_engine[0].vol[1] = 1;
		}
	}
	
	/// <summary>
	/// The finish branch runs once, because RaceFinish turns trackProgress off.
	/// </summary>
	private void CalculateProgress(){
		int lastLap = pathfinder.lap;
		pathfinder.CalculateProgress(transform.position);
		
		if(pathfinder.trackProgress){
			if(lastLap != pathfinder.lap && pControl) {
				stage.UpdateLap(pathfinder.lap - 2);
				pControl.cam.UpdateLap(pathfinder.lap);
				stage.NewLap(pathfinder.lap);
			}
			
			if(pathfinder.progress >= SCR_stage.trackLength) {
				stage.RacerFinished(this);
				finishTime = stage.timer;
				RaceFinish();
				
				character.SND_voice.Play(SCR_character.VOICE_FINISH);
				
				if(pControl && SCR_main.raceMode == SCR_main.RACEMODE_TIMETRIAL) {
					stage.UpdateLap(SCR_main.trackLapTotal[SCR_main.track] - 1);
				}
			}
		}
	}
	
	/// <summary>
	/// Example: a multiplier of 1.05 turns a top speed of 58 into 60.9. UpdateDrift scales handling
	/// with it each frame.
	/// </summary>
	public void UpdateRubberBanding(float _rubberBandMult){
		rubberBandMult = _rubberBandMult;
		speedMax[0] = speedMaxDefault * rubberBandMult;
	}
	
	public void RaceStart(){
		if(dashWing) dashWing.TimerOn(true);
		itemHandler.RaceStart();
	}
	
	/// <summary>
	/// The player's controller is replaced by an opponent component so the car keeps driving after
	/// the finish. The camera gets true unless the car is in last place.
	/// </summary>
	public void RaceFinish(){
		if(racing){
			racing = false;
			itemHandler.RaceFinish();
			pathfinder.trackProgress = false;
			if(pControl){
				if(place < SCR_main.vehicleTotal - 1) pControl.cam.RaceFinish(true);
				else pControl.cam.RaceFinish(false);
				
				pControl.BoostOn(false);
				Destroy(pControl);

				gameObject.AddComponent<SCR_opponent>();
				gameObject.GetComponent<SCR_opponent>().StartUp(id);
			}
			opponent.RaceFinish();
		}
	}
	
	public void Appear(bool com){
		for(int i = 0; i < mesh.Length; i++) mesh[i].enabled = com;
		
		if(accessory) accessory.Appear(com);
	}
	
	/// <summary>
	/// Starts boost type 3 and attaches a flame 0.4 up and 1.25 forward on the body. BoostStop
	/// kills the flame while itemHandler.nitroOn is set.
	/// </summary>
	public void UseNitro() {
		BoostStart(3);
		GameObject nitroFlameObj = Instantiate(
			SCR_main.nitroFlameObj, vehicle.transform.position, vehicle.transform.rotation) as GameObject;
		nitroFlameObj.transform.parent = vehicle.transform;
		nitroFlameObj.transform.localPosition = new Vector3(
			0, 0.4f, 1.25f
		);
		
		nitroFlame = nitroFlameObj.GetComponent<SCR_particle>();
		nitroFlame.GetComponent<SCR_sound>().Play(0);
		
		if(pControl) pControl.cam.Shake(0.175f);

        if(IsPlayerVehicle) {
			MKEvent.TrackEvent(MKEvent.Race.RocketBoostUsed, vehicle.position);
				
			var trackName = SCR_main.TrackName;
			MKEvent.TrackEvent(MKEvent.Race.Track(trackName).RocketBoostUsed, vehicle.position);
			
			int playerLap = pathfinder.lap;
			MKEvent.TrackEvent(MKEvent.Race.Track(trackName).Lap(playerLap).RocketBoostUsed, vehicle.position);
		}
	}
	
	/// <summary>
	/// Hides the car, moves the exhaust to the popTart, shifts the character aside, sets
	/// invulnerable to 10 so contacts hit other racers, and adds 0.31 to the speed multiplier
	/// target.
	/// </summary>
	public void PopTartStart(SCR_popTart _popTart){
		SetState(3, true);
		popTart = _popTart;
		popTart.StartUp(this);
		
		Appear(false);
		popTartOn = true;
		SetDriftDust();
		characterOffset = new Vector3(-0.6f, 0, 0);
		
		SetInvulnerable(10);
		driveSpeedMult[3] = 0.31f;
	}
	
	/// <summary>
	/// The guard keeps a repeat call from undoing state a second time. StartFall calls it before
	/// killing the popTart.
	/// </summary>
	public void PopTartFinish(){
		if(popTartOn){
			SetState(0, true);
			Appear(true);
			popTartOn = false;
			SetDriftDust();
			characterOffset = Vector3.zero;
			SetInvulnerable(0);
			
			driveSpeedMult[3] = 0f;
		}
	}
	
	/// <summary>
	/// Also gives full steering in the air.
	/// </summary>
	public void SetGlideWing (int level){
		glideWingLevel = level;
		airTurnMult = 1;
	}
	
	/// <summary>
	/// Removes both the visual body and this object.
	/// </summary>
	public void Remove() {
		Destroy(vehicle.gameObject);
		SCR_main.DestroyObj(gameObject);
	}
}
