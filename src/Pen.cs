using UnityEngine;

/// <summary>
/// The paint brush's pen: takes ChangeSize and ChangeColor from ArtGUI and, while the left mouse
/// button is held, leaves a dot at the mouse on the drawing surface.
/// </summary>
public class Pen : MonoBehaviour {
    
    // Static so that the new pen of each trial draws with the size and color the toolbar still
    // shows.
    public static float penSize = 1;
    public static Color penColor = new Color(0, 0, 0, 1);
    
    void Update() {
        
        if(!Input.GetMouseButton(0))
            return;
        
        GameObject surface = GameObject.FindWithTag("DrawingSurface");
        
        if(surface){
        
            GameObject dot = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            dot.transform.position = Input.mousePosition;
            dot.transform.localScale = new Vector3(penSize, penSize, penSize);
            dot.GetComponent<Renderer>().material.color = penColor;
            
            // The dot belongs to the surface, so destroying the surface at the end of a trial
            // clears the drawing.
            dot.transform.parent = surface.transform;
        }
    }
    
    void ChangeSize(float size){
        penSize = size;
    }
    
    void ChangeColor(Color color){
        penColor = color;
    }
}
