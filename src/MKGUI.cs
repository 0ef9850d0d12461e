/// <summary>
/// Holds a menu page enum whose only member, FIRST_PLAY, has the explicit value 12.
/// </summary>
public class MKGUI {
	public enum MENU_PAGE {
		FIRST_PLAY = 12
	}
}
