using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Survives scene loads, so one instance serves every menu and instruction screen.
/// </summary>
public class InputHandler : MonoBehaviour
{

    // Dictionary to store clicks / hits per object (key = object name)
    private static Dictionary<string, int> hitCounts;

    // Use this for initialization
    void Start()
    {

        // persist over other objects created in different scenes
        DontDestroyOnLoad(gameObject);



    }
    private void OnGUI()
    {

        // Catch object hit based on method below. Adapted from:
        // https://answers.unity.com/questions/11279/register-multiple-clicks-on-a-clickable-item-by-u.html

        if (Event.current.type == EventType.MouseUp)
        {
            RaycastHit hit = new RaycastHit();

            // Needs a camera tagged MainCamera in every scene, or this throws.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {

                Debug.Log(hit.transform.gameObject.name);

                // listen for scene change whenever a continue, start, or next button /
                // is pressed
                switch (hit.transform.gameObject.name)
                {
                    // Buttons are matched by exact object name; renaming one in a scene silently
                    // drops its action.
                    case "nextButton_is2":
                        // start to new scene scene
                        Debug.Log("Should come here");
                        Application.LoadLevel("acc_mainGameScene");

                        break;
                    case "nextButton_is":
                        // start to new scene scene
                        Application.LoadLevel("acc_instructionsScreenPowerMeter");

                        break;
                    case "nextButton_ispm":
                        // start to new scene scene
						Debug.Log("Should come here");
                        Application.LoadLevel("acc_instructionsScreen2");

                        break;
                    // Screens run start, instructions, power meter, instructions 2, then the main
                    // game.
                    case "startButton":
                        Application.LoadLevel("acc_instructionsScreen");

                        break;
					case "fx":
						// A missing FxHit receiver is ignored, but a missing Sounds object throws.
						GameObject.Find("Sounds").SendMessage("FxHit", SendMessageOptions.DontRequireReceiver);
						break;
					case "music":
						GameObject.Find("Music").SendMessage("MusicHit", SendMessageOptions.DontRequireReceiver);

						break;

                }
            }
        }

    }

}
