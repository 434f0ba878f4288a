using System.Collections;
using UnityEngine;

public class Splash2 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(loadScene());
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void gotoscene1()
    {
    }
    IEnumerator loadScene()
    {
        // Scaled time: if Time.timeScale is zero, this never finishes.
        yield return new WaitForSeconds(12);
        // "Sample" must be in the build's scene list.
        Application.LoadLevel("Sample");

    }
}
