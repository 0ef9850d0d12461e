using UnityEngine;

/// <summary>
/// Tutorial messages for the first play, added at run time to the menu and stage controllers. Each
/// message shows once while the game runs, in a message box that pauses a race until it is tapped;
/// the control, rocket boost and menu messages come in pairs, the second when the first is closed.
/// Closing the last rocket boost message finishes the tutorial.
/// </summary>
public class SCR_firstPlay : MonoBehaviour {
	
	public static int MESSAGE_POS_UPPER = 0, MESSAGE_POS_LOWER = 1;
	
	public static int MESSAGE_ITEM = 0, MESSAGE_COIN = 1, MESSAGE_OBSTACLE = 2, MESSAGE_ROCKETBOOST_1 = 3, MESSAGE_ROCKETBOOST_2 = 4,
		MESSAGE_FALL = 5, MESSAGE_CONTROL_1 = 6, MESSAGE_CONTROL_2 = 7, MESSAGE_MENU_1 = 8, MESSAGE_MENU_2 = 9;
	
	private static string[] messageStr = {
		"FIRSTPLAY_ITEM", "FIRSTPLAY_COIN", "FIRSTPLAY_OBSTACLE", "FIRSTPLAY_ROCKETBOOST_1", "FIRSTPLAY_ROCKETBOOST_2",
		"FIRSTPLAY_FALL", "FIRSTPLAY_CONTROL_1", "FIRSTPLAY_CONTROL_2", "FIRSTPLAY_MENU_1", "FIRSTPLAY_MENU_2"
	};
	
	private static Vector2[] messagePos = { new Vector2(0f, 0.25f), new Vector2(0f, -0.25f) };
	
	private static bool[] shown = new bool[10];
	private int messageCurrent = -1;
	private int posCurrent;
	
	public void CreateMessage(int message, int pos){
		
		// A message already shown, or one asked for while another is open, is not shown.
		if(shown[message] || SCR_main.messageOn){
			return;
		}
		
		shown[message] = true;
		messageCurrent = message;
		posCurrent = pos;
		
		SCR_input.CreateMessageBox(messageStr[message], messagePos[pos], new Vector2(0.5f, 0.5f));
		TrackMessage(message);
		
	}
	
	public void MessageFinished(){
		
		int finished = messageCurrent;
		messageCurrent = -1;
		
		if(finished == MESSAGE_CONTROL_1){
			CreateMessage(MESSAGE_CONTROL_2, posCurrent);
		}
		
		if(finished == MESSAGE_MENU_1){
			CreateMessage(MESSAGE_MENU_2, posCurrent);
		}
		
		if(finished == MESSAGE_ROCKETBOOST_1){
			CreateMessage(MESSAGE_ROCKETBOOST_2, posCurrent);
		}
		
		if(finished == MESSAGE_ROCKETBOOST_2){
			MKSingleton<MKPlayer>.Instance.FinishTutorial();
			MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
		}
		
	}
	
	public void ControlMessage(){
		CreateMessage(MESSAGE_CONTROL_1, MESSAGE_POS_UPPER);
	}
	
	public void FallMessage(){
		CreateMessage(MESSAGE_FALL, MESSAGE_POS_UPPER);
	}
	
	public void ObstacleMessage(){
		CreateMessage(MESSAGE_OBSTACLE, MESSAGE_POS_UPPER);
	}
	
	public void RocketBoostMessage(){
		CreateMessage(MESSAGE_ROCKETBOOST_1, MESSAGE_POS_LOWER);
	}
	
	void TrackMessage(int message){
		
		SMTutorialEvent tutorial = MKEvent.Tutorial;
		
		if(message == MESSAGE_ITEM) tutorial = tutorial.FirstItem;
		if(message == MESSAGE_COIN) tutorial = tutorial.FirstCoin;
		if(message == MESSAGE_OBSTACLE) tutorial = tutorial.FirstObstacle;
		if(message == MESSAGE_ROCKETBOOST_1) tutorial = tutorial.FirstRocketBoost;
		if(message == MESSAGE_ROCKETBOOST_2) tutorial = tutorial.SecondRocketBoost;
		if(message == MESSAGE_FALL) tutorial = tutorial.FirstFall;
		if(message == MESSAGE_CONTROL_1) tutorial = tutorial.FirstPlayFirstControl;
		if(message == MESSAGE_CONTROL_2) tutorial = tutorial.FirstPlaySecondControl;
		if(message == MESSAGE_MENU_1) tutorial = tutorial.MenuPart1;
		if(message == MESSAGE_MENU_2) tutorial = tutorial.MenuPart2;
		
		MKEvent.TrackEvent(tutorial);
		
	}
	
}
