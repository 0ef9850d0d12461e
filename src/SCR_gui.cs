/*
 * Loads GUI prefabs, textures, fonts and colour tables into static fields when StartUp runs, then
 * serves as a static factory that instantiates text, icons, cameras, faders, the shop and a coin
 * counter from them. UpdateScreenMult computes screen-derived multipliers at the end of StartUp
 * and again from Update whenever the window size changes, then tells every tagged text, icon,
 * camera-select and progress-bar object to rescale. The factories index the static arrays, so
 * StartUp must run before any of them. The coin counter's three parts live in static fields shared
 * by CreateCoin, ShowCoin, UpdateCoins and KillCoin.
 */
using UnityEngine;

public class SCR_gui : MonoBehaviour
{
	//static
	public static GameObject shopObj;
	public static GameObject camGuiTop;
	public static float screenMult=0;
	public static float resMult=0;
	public static float aspectShrink=0;
	public static float[] steeringEdge;
	public static GameObject textObj;
	public static Font[] font;
	public static Material[] fontMat;
	public static float[] fontScale;
	public static string[] colourStrArray;
	public static Vector3[] colourArray;
	public static string[] placeStr;
	public static string[] playerColour={"blue","red","yellow","green"};
	public static GameObject[] camObj;
	public static float[] edgeMult=new float[2];
	public static GameObject[] iconObj;
	public static Texture[] itemIconTex;
	public static Vector2[]	optionSpacing={new Vector2(0, -0.135f), new Vector2(0.225f, 0.13f)};
	public static Vector2 optionDesOffset=new Vector2(-0.35f, 0.1f);
	public static Vector2 coinPosDefault=new Vector2(-0.2125f, -0.09f);
	public static GameObject progressBarObj;
	public static GameObject steeringArrowObj;
	public static GameObject statBarObj;
	public static GameObject cupObj;
	public static Texture[] courseIconTex;
	private static SCR_icon dimmer;
	public static GameObject itemIconHolderObj;
	public static GameObject menuCurveObj;
	public static GameObject[] stationaryObj;
	public static GameObject faderObj;
	public static GameObject unknownObj;
	public static Texture unknownTex;
	
	/// <summary>
	/// Last screen size the multipliers were computed for; Update compares it with Screen.width and
	/// Screen.height each frame, and only UpdateScreenMult replaces it.
	/// </summary>
	int[] screenSize=new int[2];
	
	public void StartUp()
	{
		int i=0;
		//static
		textObj=Resources.Load("Objects/Gui/OBJ_text", typeof(GameObject)) as GameObject;
		faderObj=Resources.Load("Objects/Gui/OBJ_fader", typeof(GameObject)) as GameObject;
		unknownObj=Resources.Load("Objects/Gui/OBJ_unknown", typeof(GameObject)) as GameObject;
		unknownTex=Resources.Load("Textures/Gui/TEX_unknown", typeof(Texture)) as Texture;
		steeringArrowObj=Resources.Load("Objects/Gui/OBJ_steeringArrow", typeof(GameObject)) as GameObject;
		statBarObj=Resources.Load("Objects/Gui/OBJ_statBar", typeof(GameObject)) as GameObject;
		itemIconHolderObj=Resources.Load("Objects/Gui/OBJ_itemIconHolder", typeof(GameObject)) as GameObject;
		shopObj=Resources.Load("Objects/Gui/OBJ_shop", typeof(GameObject)) as GameObject;
		string camPath="Objects/Control/OBJ_cam";
		// With SCR_main.eOn the prefix becomes "Objects/Control/OBJ_camEffect_", so the four
		// cameras load from their Effect_ variants instead.
		if (SCR_main.eOn)
		{
			camPath+="Effect_";
		}
		// The order Gui, Select, Stage, GuiTop is relied on by index: CreateGuiCam and
		// CreateGuiTopCam take slots 0 and 3.
		camObj=new GameObject[] {Resources.Load(camPath+"Gui", typeof(GameObject)) as GameObject, Resources.Load(camPath+"Select", typeof(GameObject)) as GameObject, Resources.Load(camPath+"Stage", typeof(GameObject)) as GameObject, Resources.Load(camPath+"GuiTop", typeof(GameObject)) as GameObject};
		cupObj=Resources.Load("Objects/Gui/OBJ_cup", typeof(GameObject)) as GameObject;
		string pathStr="Objects/Gui/Icon/OBJ_";
		// Array position is the slot number CreateIcon takes, so reordering breaks callers;
		// CreateDimmer uses 14 (dimmer) and CreateCoin uses 16 (coin).
		iconObj=new GameObject[] {Resources.Load(pathStr+"menuBarUpper", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"menuBarLower", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"menuGradient", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"countDown", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"characterBox", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"challengeAcceptedBox", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"challengeAccepted", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"guiShine", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"place", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"characterPortrait", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"bar", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"characterIcon", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"rankBar", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"rankAdjust", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"dimmer", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"blackBar", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"coin", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"part", typeof(GameObject)) as GameObject, Resources.Load(pathStr+"loading", typeof(GameObject)) as GameObject};
		string texPath="Textures/Gui/CourseIcon/TEX_courseIcon_";
		courseIconTex=new Texture[3];
		for (i=0; i<courseIconTex.Length; i++)
		{
			string indexStr=string.Empty;
			// Pads the index to two digits, so i=0 loads "TEX_courseIcon_00"; an index of 10 or
			// more would get no padding.
			if (i<10)
			{
				indexStr+="0";
			}
			indexStr+=i.ToString();
			courseIconTex[i]=Resources.Load(texPath+indexStr, typeof(Texture)) as Texture;
		}
		menuCurveObj=Resources.Load("Objects/Gui/OBJ_menuCurve", typeof(GameObject)) as GameObject;
		string sPath="Objects/Gui/Stationary/OBJ_";
		stationaryObj=new GameObject[] {Resources.Load(sPath+"displaySurface", typeof(GameObject)) as GameObject};
		progressBarObj=Resources.Load("Objects/Gui/OBJ_progressBar", typeof(GameObject)) as GameObject;
		string iPath="Textures/Gui/ItemIcon/TEX_item_";
		// itemIconTex keeps this order, so an item's index into this list is its index into the
		// texture array.
		string[] itemIconNames=new string[] {"sadFrogSingle",  "sadFrogDouble",  "sadFrogTriple",  "lolSingle",  "lolDouble",  "lolTriple",  "noobTubeSingle",  "noobTubeDouble",  "noobTubeTriple",  "popTart"};
		itemIconTex=new Texture[itemIconNames.Length];
		for (i=0; i<itemIconTex.Length; i++)
		{
			itemIconTex[i]=Resources.Load(iPath+itemIconNames[i], typeof(Texture)) as Texture;
		}
		string[] fontStrArray=new string[] {"Fonts/font_","Fonts/MAT_font_"};
		font=new Font[3];
		fontMat=new Material[font.Length];
		for (i=0; i<font.Length; i++)
		{
			// Font i and material i are loaded under the same numeric suffix, so the two arrays
			// stay paired by index.
			font[i]=Resources.Load(fontStrArray[0]+i.ToString(), typeof(Font)) as Font;
			fontMat[i]=Resources.Load(fontStrArray[1]+i.ToString(), typeof(Material)) as Material;
		}
		// Only indices 0–3, 10–13 and 20–21 are set; any other index in the 25 slots stays 0.
		fontScale = new float[25];
		fontScale[0]=0.135f;
		fontScale[1]=0.175f;
		fontScale[2]=0.25f;
		fontScale[3]=0.35f;
		fontScale[10]=0.175f;
		fontScale[11]=0.25f;
		fontScale[12]=0.35f;
		fontScale[13]=0.55f;
		fontScale[20]=0.3f;
		fontScale[21]=0.45f;
		// Each name pairs with the colourArray entry at the same index; GetTextColour uses this
		// pairing to turn a name into RGB.
		colourStrArray = new string[] {"white","orange","blue","yellow","red","player blue","player red","player green","player yellow","grey"};
		colourArray = new Vector3[] {new Vector3(1f,1f,1f),new Vector3(1f,166/255f,32/255f),new Vector3(69/255f,163/255f,255/255f),new Vector3(255/255f,210/255f,0/255f),new Vector3(238/255f,49/255f,49/255f),new Vector3(64/255f,192/255f,255/255f),new Vector3(255/255f,64/255f,147/255f),new Vector3(64/255f,255/255f,81/255f),new Vector3(255/255f,210/255f,64/255f),new Vector3(0.5f,0.5f,0.5f)};
		// Ordinal suffixes indexed by place minus one, so index 0 ("st") is first place and the
		// table covers eight places.
		placeStr = new string[] {"st","nd","rd","th","th","th","th","th"};
		// Run last so the multipliers exist and any GUI objects already in the scene are rescaled.
		UpdateScreenMult();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Screen.width!=screenSize[0] || Screen.height!=screenSize[1])
		{
			UpdateScreenMult();
		}
	}
	
	void UpdateScreenMult()
	{
		screenSize=new int[] {Screen.width, Screen.height};
		// For a 1920x1080 screen: screenMult 1.777…, resMult 1.08, aspectShrink 0.5625, and later
		// edgeMult {1/1920, 1/1080}.
		screenMult=(float)screenSize[0]/(float)screenSize[1];
		resMult=screenSize[1]*0.001f;
		aspectShrink=(float)screenSize[1]/(float)screenSize[0];
		// Objects rescale after the multipliers above are set, since their SetScale methods run in
		// this order.
		GameObject[] textObjs=GameObject.FindGameObjectsWithTag("Text");
		foreach (GameObject obj in textObjs)
		{
			obj.GetComponent<SCR_text>().SetScale();
		}
		GameObject[] iconObjs=GameObject.FindGameObjectsWithTag("Icon");
		foreach (GameObject obj in iconObjs)
		{
			// Icon-tagged objects without SCR_icon are treated as stat bars; any other Icon-tagged
			// object would fail here.
			if (obj.GetComponent<SCR_icon>())
			{
				obj.GetComponent<SCR_icon>().SetScale();
			}
			else
			{
				obj.GetComponent<SCR_statBar>().SetScale();
			}
		}
		GameObject[] camSelObj=GameObject.FindGameObjectsWithTag("CamSelect");
		foreach (GameObject obj in camSelObj)
		{
			obj.GetComponent<SCR_camSelect>().SetScale();
		}
		if (GameObject.Find("progressBar"))
		{
			GameObject.Find("progressBar").GetComponent<SCR_progressBar>().SetScale();
		}
		// edgeMult is the size of one pixel as a fraction of the screen width and height.
		edgeMult=new float[] {(1f/screenSize[0]), (1f/screenSize[1])};
	}
	
	//create text. function prepares parameters to be passed on, and instantiates text prefab
	public static SCR_text CreateText(string str, Vector2 pos, Vector2 anchor, string colour, string align, int fontStyle, int id)
	{
		SCR_text text;
		// A null key gives empty text; otherwise the key is looked up through Language.Get.
		string _text = str==null ? string.Empty : Language.Get(str);	
	
		// When the looked-up text contains the "#!#" marker, the original input string is shown
		// as-is.
		if (_text.Contains("#!#"))
		{
			_text = str;
		}
		
		// Each call instantiates a new text object; StartUp on SCR_text receives the resolved
		// string, never the key.
		GameObject obj=Instantiate(textObj, Vector3.zero, Quaternion.identity) as GameObject;
		text=obj.GetComponent<SCR_text>();
		text.StartUp(_text, pos, anchor, colour, align, fontStyle, id);
		return text;
	}
	
	/// <summary>
	/// Same lookup and "#!#" fallback as CreateText, returning the string without creating an
	/// object.
	/// </summary>
	public static string GetLocalizationText(string _str)
	{
		string _text = _str == null ? string.Empty : Language.Get(_str);
		if (_text.Contains("#!#"))
		{
			_text = _str;
		}
		return _text;
	}
	
	//remove text by a specific class of text
	public static void RemoveText(int com)
	{
		GameObject[] textObjs=GameObject.FindGameObjectsWithTag("Text");
		foreach (GameObject obj in textObjs)
		{
			SCR_text text=obj.GetComponent<SCR_text>();
			// An id of 0 matches every text object, so RemoveText(0) kills all text; other values
			// kill only texts with that id.
			if (text.id==com || com==0)
			{
				text.Kill();
			}
		}
	}
	
	public static Vector3 GetTextColour(string _colour)
	{
		// A colour name not in colourStrArray returns zero (black).
		Vector3 rgb=Vector3.zero;
		for (int i=0; i<colourArray.Length; i++)
		{
			if (_colour==colourStrArray[i])
			{
				rgb=colourArray[i];
			}
		}
		return rgb;
	}
	
	public static SCR_icon CreateIcon(int iconSlot, Vector2 pos, Vector2 anchor)
	{
		SCR_icon icon;
		GameObject obj=Instantiate(iconObj[iconSlot], Vector3.zero, Quaternion.identity) as GameObject;
		icon=obj.GetComponent<SCR_icon>();
		icon.StartUp(pos, anchor);
		return icon;
	}
	
	public static void CreateDimmer(bool com)
	{
		if (com)
		{
			// Slot 14 is the dimmer prefab; only the latest dimmer is kept, so a second true call
			// replaces the reference and the earlier one is no longer killed by a false call.
			dimmer=CreateIcon(14, new Vector2(0,0), new Vector2(0.5f,0.5f));
		}
		else if (dimmer)
		{
			dimmer.Kill();
		}
	}
	
	public static Camera CreateGuiCam(int com)
	{
		int id=0;
		// com 1 picks the GuiTop prefab (slot 3); any other value gives the Gui prefab (slot 0).
		// Both are placed 100 units up, rotated to look straight down.
		if (com==1)
		{
			id=3;
		}
		GameObject obj=Instantiate(camObj[id], new Vector3(0,100,0), Quaternion.Euler(new Vector3(90,0,0))) as GameObject;
		return obj.GetComponent<Camera>();
	}
	
	public static void CreateGuiTopCam()
	{
		// Creates the top GUI camera only once; a destroyed camera compares equal to null in
		// Unity, so it is recreated after that.
		if (camGuiTop==null)
		{
			camGuiTop=Instantiate(camObj[3], new Vector3(0,100,0), Quaternion.Euler(new Vector3(90,0,0))) as GameObject;
		}
	}
	
	public static SCR_fader CreateFade(int com)
	{
		SCR_fader fader;
		float depth=100f;
		bool fadeIn=false;
		float time=0.5f;
		float exLength=1f;
		string colour="black";
		// com picks direction and duration: 0 (or unmatched) 0.5s, 1 0.25s, 2 0.1s; 10, 11 and 12
		// are the same durations with fadeIn true.
		if (com==1)
		{
			time=0.25f;
		}
		if (com==2)
		{
			time=0.1f;
		}
		if (com==10)
		{
			fadeIn=true;
		}
		if (com==11)
		{
			fadeIn=true;
			time=0.25f;
		}
		if (com==12)
		{
			fadeIn=true;
			time=0.1f;
		}
		GameObject obj=Instantiate(faderObj, new Vector3(0,0,depth), Quaternion.identity) as GameObject;
		fader=obj.GetComponent<SCR_fader>();
		fader.StartUp(colour, fadeIn, time, exLength);
		return fader;
	}
	
	public static string GetTimeStr(int com, float timer)
	{
		string str=string.Empty;
		int sec=(int)Mathf.Floor(timer);
		// Hundredths are truncated, not rounded: 75.456 gives sec 75, fraction 45, min 1, sec 15,
		// so com 0 returns "1:15.45" and com 1 "01:15.45".
		int fraction=(int)((timer-sec)*100);
		int min=(int)Mathf.Floor(sec*(1/60f));
		sec-=min*60;
		int[] maxMinutes=new int[] {9,99};
		// adjust for minute. use 00:00.00 format
		if (com==1 && min<10)
		{
			str+="0";
		}
		// maxMinutes[com] caps the minutes; com must be 0 or 1, other values throw. Past the cap
		// the time is shown as the largest value, e.g. com 0 with 12 minutes gives "9:59.99".
		if (min>maxMinutes[com])
		{
			fraction=99;
			sec=59;
			min=maxMinutes[com];
		}
		str+=min.ToString()+":";
		if (sec<10)
		{
			str+="0";
		}
		str+=sec.ToString()+".";
		if (fraction<10)
		{
			str+="0";
		}
		str+=fraction.ToString();
		return str;
	}
	
	static SCR_icon coinIcon;
	static SCR_text coinText;
	static SCR_icon coinBuyButton;
	
	public static void CreateCoin(Vector2 coinPos, Vector2 coinAnchor, bool asButton)
	{
		Vector2 iconOffset=new Vector2(-0.08f, 0);
		Vector2 textOffset=new Vector2(-0.015f, 0f);
		// Each part is created only if missing, so repeated calls keep one coin icon, text and
		// button; later calls ignore coinPos for parts already present.
		if (coinIcon==null)
		{
			coinIcon=CreateIcon(16, coinPos+iconOffset, coinAnchor);
		}
		if (coinText==null)
		{
			// Text id 200 lets RemoveText target the coin text; it starts blank until UpdateCoins
			// fills it.
			coinText=CreateText(" ", coinPos+textOffset, coinAnchor, "orange", "left", 10, 200);
			coinText.SetScaleMult(0.75f);
		}
		if (asButton && coinBuyButton==null)
		{
			// The buy button is built from an SCR_input option prefab and keeps its renderer off.
			GameObject obj=Instantiate(SCR_input.optionObj[2], Vector3.zero, Quaternion.identity) as GameObject;
			coinBuyButton=obj.GetComponent<SCR_icon>();
			coinBuyButton.scaleBase[0]=35;
			coinBuyButton.StartUpOption(null, 59, 0, 0);
			coinBuyButton.StartUp(coinPos, coinAnchor);
			coinBuyButton.SetFlashLimit(1);
			coinBuyButton.isArrow=true;
			coinBuyButton.renderer.enabled=false;
		}
	}
	/// <summary>
	/// Kills whatever parts CreateCoin made, then nulls all three statics so the next CreateCoin
	/// builds fresh ones.
	/// </summary>
	public static void KillCoin()
	{
		coinIcon.Kill();
		coinText.Kill();
		if (coinBuyButton)
		{
			coinBuyButton.Kill();
		}
		coinIcon=null;
		coinText=null;
		coinBuyButton=null;
	}
	public static void ShowCoin(bool com)
	{
		if (coinIcon)
		{
			coinIcon.Appear(com);
		}
		if (coinText)
		{
			coinText.Appear(com);
		}
	}
	public static void UpdateCoins(int coins)
	{
		// Does nothing until CreateCoin has made the text; values above SCR_main.coinDisplayLimit
		// are shown as the limit.
		if (coinText!=null)
		{
			BFDebug.Log("Updating coin "+coins);
			int coinsLimited=coins;
			if (coinsLimited>SCR_main.coinDisplayLimit)
			{
				coinsLimited=SCR_main.coinDisplayLimit;
			}
			coinText.AlterText(string.Empty+(coinsLimited));
		}
	}
	public static void UpdateCoins()
	{
		// Reads the current count from the MKPlayer singleton and passes it to the overload above.
		UpdateCoins(MKSingleton<MKPlayer>.Instance.Coins);
	}
	
	public static SCR_shop CreateShop()
	{
		GameObject obj=Instantiate(shopObj, Vector3.zero, Quaternion.identity) as GameObject;
		return obj.GetComponent<SCR_shop>();
	}
}
