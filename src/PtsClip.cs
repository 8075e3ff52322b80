/*
 * Shows a number on a pooled popup's text mesh. init2 stores the style flags and then sets the
 * value. setVal can be called again later to change the number, as Powerup does to count bomb
 * kills.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Puppet))]
[RequireComponent(typeof(Pooled))]
public class PtsClip : MonoBehaviour, IPoolable {

	private tk2dTextMesh normText;

	private bool isYellow;
	private bool isExplosive;

	private static Dictionary<string, int> ap;

	public virtual void init() {
		normText = GetComponentInChildren<tk2dTextMesh>();
	}

	public virtual void similiInit() {}
	
	public void init2(int pts, bool isYellow = false, bool isExplosive = false) {
		this.isYellow = isYellow;
		this.isExplosive = isExplosive;
		setVal(pts);
	}

	public void setVal(int pts) {

			// In yellow mode each digit becomes a letter, 1–9 as a–i and 0 as j, so 250 is written
			// "bej", with "k" put in front unless isExplosive is set. Without yellow mode the text
			// is "H" followed by the number.
			if(isYellow) {
				string numText = pts + "";
				char[] chars = numText.ToCharArray();
				numText = "";
				foreach(char c in chars) {
					string theNew = "";

					switch(c.ToString()) {
					case "1":
						theNew = "a";
						break;
					case "2":
						theNew = "b";
						break;
					case "3":
						theNew = "c";
						break;
					case "4":
						theNew = "d";
						break;
					case "5":
						theNew = "e";
						break;
					case "6":
						theNew = "f";
						break;
					case "7":
						theNew = "g";
						break;
					case "8":
						theNew = "h";
						break;
					case "9":
						theNew = "i";
						break;
					case "0":
						theNew = "j";
						break;
					case "H":
						theNew = "k";
						break;
					}

					numText = numText + theNew;
					if(!isExplosive) {
						normText.text = "k" + numText;
					} else {
						normText.text = numText;
					}
				}
			} else {
				normText.text = "H" + pts;	
			}
		normText.Commit();
	}
}
