/*
 * Draws a centred vertical menu with two immediate-mode GUI buttons, each of which loads the scene
 * at a build index set in the inspector.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
    public int buttonWidth = 100;

    public int ThreadingLevelIndex;
    public int EnemyDemoIndex;

    private Rect guiArea;

	// Use this for initialization
	void Start () 
    {
        // guiArea is computed only once in Start. For example, a 1024x768 screen with width 100
        // gives x 462, y 192 and height 384.
        guiArea = new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height / 2 - Screen.height / 4, buttonWidth, Screen.height / 2);
	}
	
    void Update ()
    {
        
    }

    void OnGUI()
    {
        GUILayout.BeginArea(guiArea);
        GUILayout.BeginVertical();
        if (GUILayout.Button("Threading Level", GUILayout.MaxHeight(buttonWidth)))
        {
            Application.LoadLevel(ThreadingLevelIndex);
        }
        GUILayout.Space(Screen.height / 4);
        if(GUILayout.Button("Do not touch", GUILayout.MaxHeight(buttonWidth)))
        {
            Application.LoadLevel(EnemyDemoIndex);
        }
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
}
