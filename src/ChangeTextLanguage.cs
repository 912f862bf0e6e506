/*
 * Sets a UI Text on Start to the string for the system language and turns literal backslash-n
 * sequences into line breaks; an empty string leaves the existing text in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextLanguage : MonoBehaviour {
	
	public Text text;

	public string cnS = string.Empty;
	public string en = string.Empty;
	public string cnT = string.Empty;

	void Start () {
		if(Application.systemLanguage==SystemLanguage.ChineseSimplified){
			if(cnS!=string.Empty){
				text.text=cnS;
				text.text = text.text.Replace("\\n", "\n");
			}
		}
		else if(Application.systemLanguage==SystemLanguage.English){
			if(en!=string.Empty){
				text.text=en;
				text.text = text.text.Replace("\\n", "\n");
			}
		}
		else if(Application.systemLanguage==SystemLanguage.ChineseTraditional){
			if(cnT!=string.Empty){
				text.text=cnT;
				text.text = text.text.Replace("\\n", "\n");
			}
		}
		else if(Application.systemLanguage==SystemLanguage.Chinese){
		}
		else if(en!=string.Empty){
			// Any other language, apart from plain Chinese, falls back to the English string.
			text.text=en;
			text.text = text.text.Replace("\\n", "\n");
		}
	}
}
