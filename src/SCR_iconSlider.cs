/*
 * Places its SCR_icon as an entry in a scrolling list: the entry's slot is its id plus the scroll
 * offset, and its target position is posBase + slot * spacing. Update eases the current position
 * toward the target and pushes it to the parent icon, its extra labels and its sub-icons. Slots
 * outside 0..itemDisplayLimit-1 hide everything. StartUp must run first, because Update depends on
 * parentIcon.
 */
using UnityEngine;

public class SCR_iconSlider : MonoBehaviour {
	
	private SCR_icon parentIcon;
	
	private int id;
	
	private int slot;
	private Vector2 posBase;
	private Vector2 spacing;
	
	/// <summary>
	/// pos[0] is the current position and pos[1] the target, both in normalized units.
	/// </summary>
	private Vector2[] pos = new Vector2[2];
	
	[HideInInspector] public SCR_text[] text;
	private Vector2[] textOffset;
	
	private SCR_icon[] icon;
	private Vector2[] iconOffset;
	
	private int itemDisplayLimit;
	
	public void StartUp(int _id, Vector2 _posBase, Vector2 _spacing, int _itemDisplayLimit){
		
		id = _id;
		parentIcon = GetComponent<SCR_icon>();
		
		itemDisplayLimit = _itemDisplayLimit;
		
		posBase = _posBase;
		spacing = _spacing;
		
		SetPos(0);
		// The entry snaps to its first slot so it does not slide in when created.
		pos[0] = pos[1];
		
	}
	
	public void SetPos(int scrollOffset){
		
		// Example: id 2 with scrollOffset -3 gives slot -1, which is hidden. With posBase (0, 4)
		// and spacing (0, -1.5), slot 1 targets (0, 2.5).
		slot = id + scrollOffset;
		
		pos[1] = posBase + slot * spacing;
		
		if(slot < 0 || slot >= itemDisplayLimit){
			Appear(false);
		}else{
			Appear(true);
		}
		
	}
	
	public void AddText(SCR_text[] _text, Vector2[] _textOffset){
		text = _text;
		textOffset = _textOffset;
		UpdatePos();
	}
	
	public void AddIcon(SCR_icon[] _icon, Vector2[] _iconOffset){
		icon = _icon;
		iconOffset = _iconOffset;
		UpdatePos();
	}
	
	void Update(){
		
		pos[0] = Vector2.Lerp(pos[0], pos[1], SCR_main.counterMult * 1.2f);
		UpdatePos();
		
	}
	
	void UpdatePos(){
		
		int i = 0;
		
		// The parent is moved first, so the labels below can be offset from its updated transform;
		// textOffset and iconOffset must be as long as their arrays.
		parentIcon.pos = pos[0] * 20f;
		parentIcon.UpdatePos();
		
		if(text != null){
			for(i = 0; i < text.Length; i ++){
				if(text[i]){
					text[i].UpdatePos(new Vector3(transform.position.x + textOffset[i].x,
					                              transform.position.y,
					                              transform.position.z + textOffset[i].y));
				}
			}
		}
		
		if(icon != null){
			for(i = 0; i < icon.Length; i ++){
				if(icon[i]){
					// Sub-icon offsets are in normalized units, scaled by 20 together with the
					// position.
					icon[i].pos = (pos[0] + iconOffset[i]) * 20f;
					icon[i].UpdatePos();
				}
			}
		}
		
	}
	
	public void Kill(){
		
		int i = 0;
		
		if(text != null){
			for(i = 0; i < text.Length; i ++){
				if(text[i]){
					text[i].Kill();
				}
			}
		}
		
		if(icon != null){
			for(i = 0; i < icon.Length; i ++){
				if(icon[i]){
					icon[i].Kill();
				}
			}
		}
		
	}
	
	public void Appear(bool com){
		
		int i = 0;
		
		parentIcon.Appear(com);
		
		if(text != null){
			for(i = 0; i < text.Length; i ++){
				if(text[i]){
					text[i].Appear(com);
				}
			}
		}
		
		if(icon != null){
			for(i = 0; i < icon.Length; i ++){
				if(icon[i]){
					icon[i].Appear(com);
				}
			}
		}
		
	}
	
}
