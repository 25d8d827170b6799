// Stand-in for NGUI's UICheckbox, written for this project from the way the game calls it.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	// The receiver gets functionName(bool isChecked) whenever the state changes.
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (value == mChecked) return;
			mChecked = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Start() { isChecked = startsChecked; }

	void OnClick() { if (enabled) isChecked = !isChecked; }
}
