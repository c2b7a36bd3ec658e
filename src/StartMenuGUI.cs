/*
 * Draws a full-screen start menu on every GUI pass, with a backdrop, instruction text, two name
 * fields and a Play button. The names are kept in static fields, so they stay readable after the
 * next scene loads. Play loads TheGame only when both names are non-empty.
 */
using UnityEngine;

public class StartMenuGUI : MonoBehaviour{
    
    /// <summary>
    /// The name starts empty, so Play does nothing until the field is filled.
    /// </summary>
    [System.NonSerialized]
        public static string firstName = string.Empty;
    [System.NonSerialized]
        public static string lastName = string.Empty;
        
    public Texture2D backdrop;
    public GUISkin gSkin;
    private bool isLoading;
    void Start() {
    
    }
    
    void OnGUI() {
    
        if(gSkin != null)
            GUI.skin = gSkin;
        else{
        
            Debug.Log("StartMenuGUI: GUI Skin object missing!");
        }
        GUIStyle mstyle = new GUIStyle();              // these two lines are using the backdrop.
        mstyle.normal.background = backdrop;           // The first one set the image to the GUI and the second one assigns it to the variable
        
        // An empty label over the whole screen draws only the backdrop image of the custom style.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, mstyle);
        GUI.TextArea(new Rect((Screen.width / 4), (Screen.height / 16), (Screen.width / 2), (Screen.height / 4)), "Draw a picture to describe the word!");
        
        GUI.Label(new Rect((Screen.width / 4), (Screen.height / 4), (Screen.width / 2), (Screen.height / 4)), "Words may be presented several times");
        
        GUI.Label(new Rect(Screen.width / 4, (Screen.height / 4) + 50, (Screen.width / 2), (Screen.height / 4)), "Rate drawings from 1 (bad) to 5 (good)");
        
        GUI.Label(new Rect(Screen.width / 4, (Screen.height /4) + 100, (Screen.width / 2),(Screen.height/ 4)), "Change pen color and size");
        
        // TextField returns the edited text on each pass, so assigning it back keeps what was
        // typed. Input is capped at 20 characters.
        firstName = GUI.TextField(new Rect(Screen.width / 2 - 225, Screen.height / 2 + 50, 200, 50), firstName, 20);
        lastName = GUI.TextField(new Rect(Screen.width / 2 + 25, Screen.height / 2 + 50, 200, 50), lastName, 20);
        
        GUI.Label(new Rect((Screen.width / 2) - 400, (Screen.height /2) + 90, 800, 50), "Please input your real first and last name");
        
            // The button is tested first, so a click is used up even when a name is blank. The
            // level loads only when both fields hold text.
            if (GUI.Button(new Rect((Screen.width / 2) - 70, (Screen.height / 2) + 160, 140, 70), "Play") && firstName != string.Empty && lastName != string.Empty) {
            
            isLoading = true;
            Application.LoadLevel("TheGame");
            
        }
    }
}
