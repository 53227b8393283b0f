using UnityEngine;
using TMPro;

public class mouseOver : MonoBehaviour {


	public RectTransform background;
	private Vector3 lastPos;
	[SerializeField] public Camera uiCamera;



	public void hide() {
		gameObject.SetActive(false);


	}
	public void visible() {
		gameObject.SetActive(true);


		// Update compares against this position, so setting it when shown keeps a stale earlier
		// position from hiding the object on the next frame.
		lastPos=Input.mousePosition;
	}

	private void Update() {
		// Any pointer movement since showing, or any of the three buttons held, hides it.
		if(Input.mousePosition != lastPos || Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2)) {
			hide();
		}
	}
}
