/*
 * A two-state button: each click flips isOn and puts onSprite or offSprite on the same object's
 * Image, and Start applies the inspector value before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class TButton : MonoBehaviour {
	public bool isOn;
	public Sprite onSprite;
	public Sprite offSprite;

	public bool IsOn {
		get {
			return isOn;
		}
		set {
			isOn = value;
			GetComponent<Image> ().sprite = isOn ? onSprite : offSprite;
		}
	}
	protected virtual void Start () {
		GetComponent<Button> ().onClick.AddListener (OnButtonClick);
		IsOn = isOn;
	}
	public virtual void OnButtonClick () {
		IsOn = !IsOn;
	}
}
