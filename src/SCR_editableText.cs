using UnityEngine;

/// <summary>
/// Lets the player type into the text on the same object, such as the kart name: typed characters
/// are added, backspace removes the last one, and return keeps the name and goes back to the
/// garage.
/// </summary>
public class SCR_editableText : MonoBehaviour {
	
	private SCR_text text;
	private string str;
	
	public void StartUp(string _str){
		text = GetComponent<SCR_text>();
		str = _str == null ? string.Empty : _str;
		DisplayText();
	}
	
	void Update () {
		
		foreach(char c in Input.inputString){
			if(c == '\b'){
				if(str.Length > 0){
					str = str.Substring(0, str.Length - 1);
				}
			}else if(c == '\n' || c == '\r'){
				SCR_customVehicle.vNameCurrent = str;
				GameObject.FindWithTag("Main").GetComponent<SCR_input>().OptionAction(83);
				return;
			}else{
				str += c;
			}
			DisplayText();
		}
		
	}
	
	void DisplayText(){
		text.AlterText(str + "_");
	}
	
}
