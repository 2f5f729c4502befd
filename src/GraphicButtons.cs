/*
 * Clicking applies the child label's text as the graphic quality.
 */
using UnityEngine;

public class GraphicButtons : MonoBehaviour {
	private void OnClick()
	{
		MainMenuGUI.Instance.SetGraphicQuality(gameObject.GetComponentInChildren<UILabel>().text);
	}
}
