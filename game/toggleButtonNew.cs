using UnityEngine;
using UnityEngine.UI;

public class toggleButtonNew : MonoBehaviour {

    public GameObject btnOn;
    public GameObject btnOff;



    // Use this for initialization
    void Start () {
	
	}
    /// <summary>
    /// After either method, exactly one of btnOn and btnOff is active.
    /// </summary>
    public void clickButton1()
    {
        btnOn.SetActive(false);
        btnOff.SetActive(true);
    }

    /// <summary>
    /// Reverses clickButton1.
    /// </summary>
    public void clickButton2()
    {
        btnOn.SetActive(true);
        btnOff.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
