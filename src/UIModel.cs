/*
 * Holds scene references for the in-game interface, including controls, panels, dialogs, sliders,
 * gear sprites, objective texts and the timer. Its public fields are serialized by Unity and
 * assigned in the Inspector, and the class has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIModel : MonoBehaviour {

	public GameObject GamePlay;
	public GameObject upBtn;
	public GameObject downBtn;
	public bool isDown;
	public GameObject[] steeringControls;
	public GameObject[] steers;
	public GameObject OriginalBreak;
	public GameObject CopyBreak;
	public Sprite[] pressedSprites;
	public GameObject[] panels;
	public GameObject RateUsDialogue;
	public GameObject ObjectiveScreen;
	public GameObject HintBox;
	public Text HintBoxText;
	public Slider sounds;
	public Slider musics;
	public GameObject Gear;
	public Sprite[] ForwardBack;
	public bool isForward;
	public int val;
	public Timer timer;
	public string[] Objective;
	public Text ObjText;
	public GameObject Dashboard;
	public GameObject DistanceBar;
}
