/*
 * Speed gauge: setting curSpeed shows the value as text and turns the needle by -180 × value /
 * maxSpeed, with the needle stopping at maxSpeed.
 */
using UnityEngine;

public class SpeedMeter : MonoBehaviour {

	private Transform currentSpeedSprite;
	private tk2dTextMesh textField;
	private float _curSpeed = 0;
	private float _maxSpeed;

	public float curSpeed {
		get {return _curSpeed;}
		set {
			textField.text = FPI.spacify((int) value);
			textField.Commit();
			_curSpeed = value;
			// The text keeps the unclamped value. With maxSpeed 100, a speed of 50 turns the
			// needle to -90 and a speed of 150 stops it at -180.
			if(value > maxSpeed) {
				value = maxSpeed;
			}
			currentSpeedSprite.rotation = Quaternion.Euler(new Vector3(0, 0, -180 * value/ maxSpeed));
		}
	}

	public float maxSpeed {
		get {return _maxSpeed;}
		set {
			_maxSpeed = value;
		}
	}

	void Awake() {
		currentSpeedSprite = transform.FindChild("speed_current");
		textField = transform.FindChild("textField").GetComponent<tk2dTextMesh>();
	}
}
