/*
 * Draws the in-game HUD and runs the timed phases of each trial, working with the GameState
 * component under the main camera. DisplayingInstructions and StartingTimer pace themselves with
 * waits and then set the next state. RateDrawing and NextTrial only clear flags, which make OnGUI
 * show the rating stars or the Next button. Clicking those controls reports back by setting
 * GameState's state to EndingTrial or DisplayingModel.
 */
using UnityEngine;
using System.Collections;

public class hudGUI : MonoBehaviour {
    
    public GUISkin hudSkin;
    
    public Texture2D logo;
    public Texture2D star1, star2, star3, star4, star5;
    /// <summary>
    /// Null hides the centered alert window; any other text is drawn on every GUI pass.
    /// </summary>
    string _alertStr = null;
    
    string _timerStr;
    int _trialTime;
    int _timeRemaining;
    int trialNum;
    int _numTrials;
    /// <summary>
    /// This flag and _drawingRated start true in Start, so neither the Next button nor the stars
    /// appear until NextTrial or RateDrawing clears them.
    /// </summary>
    bool _nextButtonPressed;
    int _currentRating;
    bool _drawingRated;
    string _gameState;
    
    void Start(){
        
        // Trial count and trial length are read once here and cached for the countdown and the
        // trial label.
        _numTrials = GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().GetNumTrials();
        _trialTime = GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().GetTrialTime();
        
        _timeRemaining = _trialTime;
        _nextButtonPressed = true;
        _drawingRated = true;
    }
    void OnGUI(){
        
        // State and trial number are read again on every GUI pass, so the trial label updates as
        // soon as Next raises the counter.
        _gameState = GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().GetState();
        trialNum = GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().GetTrialNum();
        
        if (hudSkin)
            GUI.skin = hudSkin;
        else
            Debug.Log("HUD GUI: GUI Skin object missing!");
		
		
		GUI.Label(new Rect(30, 10, 100, 50), "Pen:");
		GUI.Label(new Rect(200, 10, 100, 50), "Color:");
        // The logo is drawn at half size and centered, so a 400 px wide texture on a 1024 px
        // screen gets x = 512 - 100 = 412 and width 200.
        GUI.Label(new Rect(Screen.width/2-logo.width/4, -4, logo.width/2, logo.height/2), logo);
        
        // trialNum is zero-based, so with 60 trials index 59 shows Trial: 60/60.
        if(trialNum < _numTrials)
            GUI.Label(new Rect(630, 10, 150, 50), "Trial: " + (trialNum+1) + "/" + _numTrials);
        
        if(_timeRemaining > 0)
            GUI.Label(new Rect(800, 10, 200, 50), "Time: " + _timeRemaining + " Sec");
        
        if(!_drawingRated){
            GUI.Label(new Rect(30, Screen.height-55, 300, 50), "Rating (1=Bad & 5=Good)");
        
            // Each star stores its rating through ReturnResponse before asking for EndingTrial. It
            // also clears _drawingRated, so the stars are gone on the next pass. The buttons sit
            // 55 px apart around the middle of the screen.
            if(GUI.Button(new Rect((Screen.width/2)-135, Screen.height-55, 50, 50), star1)){
                _currentRating = 1;
                _drawingRated = true;
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().ReturnResponse(_currentRating);
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("EndingTrial");
            }        
                
            if(GUI.Button(new Rect((Screen.width/2)-80, Screen.height-55, 50, 50), star2)){
                _currentRating = 2;
                _drawingRated = true;
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().ReturnResponse(_currentRating);
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("EndingTrial");
            }        
                
            if(GUI.Button(new Rect((Screen.width/2)-25, Screen.height-55, 50, 50), star3)){
                _currentRating = 3;
                _drawingRated = true;
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().ReturnResponse(_currentRating);
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("EndingTrial");
            }        
                
            if(GUI.Button(new Rect((Screen.width/2)+30, Screen.height-55, 50, 50), star4)){
                _currentRating = 4;
                _drawingRated = true;
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().ReturnResponse(_currentRating);
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("EndingTrial");
            }
                
            if(GUI.Button(new Rect((Screen.width/2)+85, Screen.height-55, 50, 50), star5)){
                _currentRating = 5;            
                _drawingRated = true;
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().ReturnResponse(_currentRating);
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("EndingTrial");
            } 
                
        }
        
        if(!_nextButtonPressed){
        
            if(GUI.Button(new Rect(800, Screen.height - 50, 100, 40), "Next")){
            	// The shared static counter is raised before DisplayingModel is requested, so the
            	// next rating is stored at the following index.
            	GameState.trialNum ++;
                _nextButtonPressed = true;
                GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("DisplayingModel");
            }        
        }
        
        if(_alertStr != null)
            GUI.Label(new Rect(Screen.width/2 - 100, Screen.height/2 - 50, 200, 100), _alertStr, "window");            
    }
        
    public IEnumerator DisplayingInstructions(){
        
        // Three one-second steps make the countdown last about three seconds before StartingTimer
        // is requested.
        float delay = 1f;
        
        _alertStr = "Ready";
        yield return new WaitForSeconds(delay);

        _alertStr = "Set";
        yield return new WaitForSeconds(delay);
        
        _alertStr = "Draw!";
        yield return new WaitForSeconds(delay) ;
        
        _alertStr = null;
        
        GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("StartingTimer");        
    }
    
    public IEnumerator StartingTimer(){
    
        // The loop runs _trialTime + 1 times with a one-second wait after each value. For 60 it
        // shows 60 down to 0 over about 61 seconds, and the final 0 hides the time label.
        for(int i=0; i<(_trialTime + 1); i++){
            
            _timeRemaining = _trialTime - i;
            yield return new WaitForSeconds(1);
        }

        DisplayAlert("Time's Up!");

        yield return new WaitForSeconds(2);
        
        KillAlert();
            
        GameObject.FindWithTag("MainCamera").GetComponentInChildren<GameState>().SetState("Rating");
    }
    
    
    public void RateDrawing(){
        
        _drawingRated = false;
    }
    
    public void NextTrial(){
        _nextButtonPressed = false;
    }
    public void DisplayAlert(string inputStr){
        
        _alertStr = inputStr;
    }
    public void KillAlert(){
        _alertStr = null;
    }
}
