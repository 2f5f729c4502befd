/*
 * Forwards a click on a new-game setting control to the matching MainMenuGUI handler, with the
 * current touch ID. The handler is chosen by the clicked object's name. Each setting accepts two
 * names, its button and its full frame, so either one runs the same handler. Names not listed do
 * nothing.
 */
using UnityEngine;

public class ButtonClickNewGame : MonoBehaviour {
	
	public ButtonClickNewGame()
		{
		}
	
	
	/// <summary>
	/// The checks are separate ifs, but the names are all distinct, so at most one handler runs per
	/// click.
	/// </summary>
	void OnClick() {
		if (gameObject.name == "DifficultyButton" || gameObject.name == "DifficultyFrameFull"){
			MainMenuGUI.Instance.DifficultyButton(UICamera.currentTouchID);
			}
		
		if (gameObject.name == "OpponentsButton" || gameObject.name == "OpponentsFrameFull"){
			MainMenuGUI.Instance.OpponentsButton(UICamera.currentTouchID);
			}
		
		if (gameObject.name == "SizeButton" || gameObject.name == "SizeFrameFull"){
			MainMenuGUI.Instance.SizeButton(UICamera.currentTouchID);
			}
		
		if (gameObject.name == "ShapeButton" || gameObject.name == "ShapeFrameFull"){
			MainMenuGUI.Instance.ShapeButton(UICamera.currentTouchID);
			}
		
		// The frame name here is MineralsFrameFull, not RichnessFrameFull, so rename carefully.
		if (gameObject.name == "RichnessButton" || gameObject.name == "MineralsFrameFull"){
			MainMenuGUI.Instance.RichnessButton(UICamera.currentTouchID);
			}
		
		if (gameObject.name == "AgeButton" || gameObject.name == "AgeFrameFull"){
			MainMenuGUI.Instance.AgeButton(UICamera.currentTouchID);
			}
		
		if (gameObject.name == "AnomaliesButton" || gameObject.name == "AnomaliesFrameFull"){
			MainMenuGUI.Instance.AnomaliesButton(UICamera.currentTouchID);
			}
		
		if (gameObject.name == "TechButton" || gameObject.name == "TechFrameFull"){
			MainMenuGUI.Instance.TechButton(UICamera.currentTouchID);
			}
		}
}
