/*
 * Main menu: pressing play shows the loading object, then loads the scene with build index 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class Menu : MonoBehaviour {

    public Button play;
    public GameObject loading;

	void Start () {
        play.onClick.AddListener(() =>
   {
       actionOnClickPlay();
   });
	}

    void actionOnClickPlay()
    {
        loading.gameObject.SetActive(true);
        Application.LoadLevel(1);
    }
	
	void Update () {
		
	}
}
