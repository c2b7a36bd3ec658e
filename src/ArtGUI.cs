using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Toolbar for the drawing screen: three pen-size buttons and a color swatch that opens the color
/// picker; the chosen color is forwarded to the pen on OK.
/// </summary>
public class ArtGUI : MonoBehaviour {
    
    public GUISkin Skin;
    public GUIStyle ColorBoxBtnStyle;    
    public GameObject Ball01, Ball02;
    public Light SpotLight1, SpotLight2;
    public ParticleAnimator ParticleSystem;
    public Camera CameraObject;
    private RTColorPicker ColorPicker;  
    /// <summary>
    /// Height is read from Screen.height once, when the component is created, so it does not follow
    /// later window resizes.
    /// </summary>
    private Rect _boxRect = new Rect(0, 0, 220, Screen.height);    
    private const string AppName = "RTColorPicker";
    private string _customColorsFilePath;
    private Color selectedColor = new Color(1,0,0,1);
    private GameObject pen;
    public Texture2D penIcon;
    private float penSize = 1;
    void Start() {

        // Looked up here and again in OnGUI because the pen can be destroyed and re-created
        // between trials.
        pen = GameObject.FindWithTag("Pen");  
    
    // Throws if no GameObject named "RTColorPicker" is in the scene or it lacks the component, so
    // the picker must exist before this Start runs.
    ColorPicker = GameObject.Find(AppName).GetComponent<RTColorPicker>();
    ColorPicker.SetPos(100, 100);

    //Event Handelers
    ColorPicker.OnColorChangeEvent += OnColorChange;
    ColorPicker.OnColorCancelEvent += OnColorPickerCancel;
    ColorPicker.OnColorOKEvent += OnColorPickerOk;
    
    //Load Custom Colors from custom_colors.txt in the current directory
    if(Application.isWebPlayer == false){
    
        // The path separator differs by platform ("/" on OSX and Linux, "\\" on Windows); the file
        // is looked for in the process working directory, not the data folder.
        if(Application.platform==RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
              _customColorsFilePath = Environment.CurrentDirectory + "/custom_colors.txt";
        else
              _customColorsFilePath = Environment.CurrentDirectory + "\\custom_colors.txt";
            LoadCustomColors();

        }
    }
    
    void OnGUI() {
	
        // A destroyed Unity object compares false, so this re-finds the pen after a trial replaces
        // it.
        if(!pen){
	
        pen = GameObject.FindWithTag("Pen");
    
        }
    if(Skin != null)
           GUI.skin = Skin;
    
    // The three buttons draw the same icon at 10, 20 and 30 pixels so each button's size shows the
    // pen size it selects (0.5, 1 and 4).
    if(GUI.Button(new Rect (85, 25, 10, 10), penIcon, ColorBoxBtnStyle)){
     	penSize = .5f;
        pen.SendMessage("ChangeSize", penSize);
       }
       if(GUI.Button(new Rect (105, 20, 20, 20), penIcon, ColorBoxBtnStyle)){
          penSize = 1;
        pen.SendMessage("ChangeSize", penSize);
       }
       if(GUI.Button(new Rect (135, 15, 30, 30), penIcon, ColorBoxBtnStyle)){
          penSize = 4;
        pen.SendMessage("ChangeSize", penSize);
       }
	
    // The swatch shows and edits Ball01's material color; the pen only changes when OK is pressed.
    if(ColorPicker.ColorSampleBox(new Rect(275, 15, 30, 30), Ball01.transform.GetComponent<Renderer>().material.color, true)){
    
        ColorPicker.Show(Ball01.transform.GetComponent<Renderer>().material);        
    }
  // This is what is used to take in the new colors and send them to the main script.
  
}    
      private void LoadCustomColors(){
        
        //Load custom colors from file and pass to Color Picker via LoadCustomColors()
        if(Application.isWebPlayer == false && File.Exists(_customColorsFilePath)){
            
            // Every line is read back and rejoined with the platform newline so the picker gets
            // the whole file as one string.
            StreamReader _sReader = File.OpenText(_customColorsFilePath);                    
            string _sData = _sReader.ReadLine();
            string _fullStr = string.Empty;
         
            while(_sData != null){
            
                _fullStr += _sData + Environment.NewLine;
                _sData = _sReader.ReadLine();
            }

            _sReader.Close();
            ColorPicker.LoadCustomColors(_fullStr);
        }
    }      
  

  
    void OnColorChange(RGBColor rgbColor, string tagStr){
    
    
        // Tags "pColor_0", "pColor_1", ... select one entry of the particle color animation by
        // index.
        if(tagStr == "ambient_light"){
        
                RenderSettings.ambientLight = rgbColor.ToUnityColor();
        }
        else{
        
            int _i = 0;
            foreach(Color _c in ParticleSystem.colorAnimation){
                
                if(tagStr == "pColor_" + _i){
                        
                        // The array is written back through the property, so a changed entry only
                        // takes effect after reassignment.
                        Color[] _pColor = ParticleSystem.colorAnimation;
                        _pColor[_i] = rgbColor.ToUnityColor();
                        ParticleSystem.colorAnimation = _pColor;
                    }
                _i++;
            }
        }
    }
    void OnColorPickerCancel(RGBColor oldColor, RGBColor newColor){
    
        Debug.Log("RTColorPicker Cancel/X or Escape pressed"); // oldColor holds Color value before color Picker opened.        
    }
    
    void OnColorPickerOk(RGBColor oldColor, RGBColor newColor){
    
        Debug.Log("RTColorPicker Ok clicked"); // oldColor holds Color value before change was made.

    
    // Copies the picker's channels into a Unity Color; the alpha from the picker is kept.
    pen.SendMessage("ChangeColor", new Color(newColor.r,newColor.g,newColor.b,newColor.a));
}

       
    void OnColorPickerCustomColorsSave(string FileContent){
        //custom_colors.txt file Save/Read requers Web-Player/Desktop version of Unity. User Windows OS \Users\username\Appdata\LocalLow\Company\AppName\custom_colors.txt
        if(Application.isWebPlayer == false){
            /* Not available */
        }         
    }
    
    void OnColorPickerCustomColorsLoaded(){    
        
        Debug.Log("RTColorPicker Custom Colors Loaded.");        
    }
}
