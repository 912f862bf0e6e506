/*
 * Sets a SpriteRenderer's sprite on Start from the system language: simplified Chinese, English or
 * traditional Chinese each pick their own sprite, plain Chinese keeps the current sprite, and
 * every other language uses English.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteKLanguage : MonoBehaviour {
	
	public SpriteRenderer spriteRender;	

	public Sprite spriteCNS;				
	public Sprite spriteEN;
	public Sprite spriteCNT;

	void Start () {
		if(Application.systemLanguage==SystemLanguage.ChineseSimplified)
			spriteRender.sprite = spriteCNS;
		else if(Application.systemLanguage==SystemLanguage.English){
			spriteRender.sprite = spriteEN;
		}
		else if(Application.systemLanguage==SystemLanguage.ChineseTraditional){
			spriteRender.sprite = spriteCNT;
		}
		else if(Application.systemLanguage==SystemLanguage.Chinese){
		}
		else
			spriteRender.sprite=spriteEN;
	}
}
