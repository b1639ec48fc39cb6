/*
 * Intro screen: draws story text laid out for 1280 by 800 and scaled to the real screen, then
 * loads the Main scene after 2.5 seconds.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class correction : MonoBehaviour
{
	
	public int Swidth;
	public int Sheight;
	public GUIStyle HeadertextStyle;
	public GUIStyle HeadertextStyle2;

	public correction()
	{
		this.Swidth = 1280;
		this.Sheight = 800;
	}
	
	public virtual void Start()
	{
		this.StartCoroutine(this.RemoveIntro());
	}
	
	public virtual IEnumerator RemoveIntro()
	{
		yield return new WaitForSeconds(2.5f);
		Application.LoadLevel("Main");
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		AutoResize(this.Swidth, this.Sheight);
		// x positions use integer halves of Swidth, e.g. 1280 / 2 - 210 = 430 in layout units.
		GUI.Label(new Rect(this.Swidth / 2 - 210, 80f, 268f, 90f), "Warning Correction", this.HeadertextStyle2);
		GUI.Label(new Rect(this.Swidth / 2 - 450, 170f, 268f, 90f), " Police did biggest crackdown on gangsters in town, ", this.HeadertextStyle);
		GUI.Label(new Rect(this.Swidth / 2 - 450, 240f, 268f, 90f), " in return gangsters kidnapped all your spies. ", this.HeadertextStyle);
		GUI.Label(new Rect(this.Swidth / 2 - 450, 310f, 268f, 90f), "Your mission is to get your Spies released ", this.HeadertextStyle);
		GUI.Label(new Rect(this.Swidth / 2 - 450, 390f, 268f, 90f), "from gangsters. ", this.HeadertextStyle);
	}
	
	/// <summary>
	/// Scales every later GUI call so layout coordinates fill the screen; e.g. on 1920 by 1080 the
	/// scale is 1.5 by 1.35, so a label at x 430 lands at 645.
	/// </summary>
	public static void AutoResize(int screenWidth, int screenHeight)
	{
		Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
	}
}
