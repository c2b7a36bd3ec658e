using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// Drives each trial as a string state machine polled in Update; hudGUI coroutines move it on by
/// calling SetState.
/// </summary>
public class GameState : MonoBehaviour {
	
	private static int _numModels = 6;
    

    public GameObject drawingSurface;
    public GameObject paintBrush;
    private int _version = 1;
    
    /// <summary>
    /// With six words this gives ten showings per word (60 / 6); numTrials must stay a multiple of
    /// _numModels or some trials can never be filled.
    /// </summary>
    public static int numTrials = 60;
    [NonSerialized]
		public static int trialNum;
    
    
    public static int trialTime = 60;

    string[] _allWords;
    string[] _modelArray = new string[_numModels];
    /// <summary>
    /// Both arrays are sized from numTrials when the component is created, so changing numTrials at
    /// runtime does not resize them.
    /// </summary>
    int[] _modelData = new int[numTrials];
    int[] _modelCount = new int[_numModels];
    int[] _responseData = new int[numTrials];
    int _currentModel;
    
    public TextAsset WordDataBase;
    string _gameState;
    
    // when the game starts running this function runs and makes sure that the scene is correct and the state starts at "LoadingWords".
    void Start() {

		// Any surface or brush already in the scene is removed so only the fresh instances exist.
		GameObject doomedDrawingSurface = GameObject.FindGameObjectWithTag("DrawingSurface");

		Destroy(doomedDrawingSurface);

		GameObject doomedBrush = GameObject.FindGameObjectWithTag("PaintBrush");
		
		Destroy(doomedBrush);		
		
		Instantiate(drawingSurface, new Vector3(20, 0.2f, 0), Quaternion.identity).transform.localScale = new Vector3(4, 1, 5);
		
		Instantiate(paintBrush, new Vector3(0, 0.2f, 0), Quaternion.identity);
	
		
		trialNum = 0;
        LoadingWords();
    }
    
    
    //every frame when we destermines the state and runs the correct function
    void Update() {
                    
        // States that start coroutines set "Idle" first so the next frame does not start the same
        // work again.
        switch(_gameState){
            
        case("Idle"):
            Idle();
            break;
        
        case("LoadingWords"):
            LoadingWords();
            break;
        
        case("DisplayingModel"):
            DisplayingModel();
            break;
        
        case("DisplayingInstructions"):
            DisplayingInstructions();
            break;
        
        case("StartingTimer"):
            StartingTimer();
            break;
        
        case("Rating"):
            Rating();
            break;        
        
        case("EndingTrial"):
            EndingTrial();
            break;
	    
		case("NextTrial"):
            NextTrial();
    	    break;
        
        case("EndingGame"):
            // EndingGame sets "Idle" before its first yield, so the coroutine is started only
            // once.
            StartCoroutine(EndingGame());
            break;
        }
    }
    


		// returns the state.
    public string GetState(){
        return _gameState;
    }
    
		// sets the state.
    public string SetState(string state){
        _gameState = state;
        return _gameState;
    }
    
		// returns the trial number.
		    
	public int GetTrialNum(){
        return trialNum;
    }
    
		// returns the trial time.
	
    public int GetTrialTime(){
        return trialTime;
    }
    
		// returns the number of trials.
		
    public int GetNumTrials(){
        return numTrials;
    }
    
    void Idle(){
    
    }
    
    void LoadingWords(){
    
		// takes in words from the word database, one per line; line ends ("\n" or "\r\n") and blank lines are dropped
		
        _allWords = WordDataBase.text.Split(new char[]{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < _modelArray.Length; i++){
            
			// picks a random word from the list for each model slot, one not already in a slot
			
            string newWord;
            do newWord = _allWords[Random.Range(0, _allWords.Length)];
            while (Array.IndexOf(_modelArray, newWord) >= 0);
            _modelArray[i] = newWord;
        }
		
		// sets the state to the next state
		
        _gameState = "DisplayingModel";
    }
    
    
     void DisplayingModel(){
		 
         TextMesh displayWord = GameObject.FindGameObjectWithTag("ModelText").GetComponentInChildren<TextMesh>();
		//  picks a random word from the chosen models
		 
        _currentModel = Random.Range(0, _modelArray.Length);
        // A slot that has used its quota leaves the state unchanged, so another slot is drawn next
        // frame; picking repeats until a slot with room is hit.
        if(_modelCount[_currentModel] < numTrials/_numModels){
		
			// assigns words in a random order
		
            displayWord.text = _modelArray[_currentModel];
            _modelCount[_currentModel]++;
		 
			// if the function is completed sends the state to the next one
			 
            _gameState = "DisplayingInstructions";            
        }
		
        else{
            _gameState = "DisplayingModel";
        }
    }
    
    void DisplayingInstructions(){
    
		// goes idle and lets the HUD show the countdown instructions
		
        _gameState = "Idle";
        // Handing timing to hudGUI coroutines means this object stays Idle until the HUD sets the
        // next state.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<hudGUI>().StartCoroutine("DisplayingInstructions");
    }
    
    void StartingTimer(){
    
        _gameState = "Idle";
        GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<hudGUI>().StartCoroutine("StartingTimer");
    }
    
    void Rating(){
    
        _gameState = "Idle";
        GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<hudGUI>().StartCoroutine("RateDrawing");
    }
    
    /// <summary>
    /// Called once per trial from a rating button, using the index trialNum, which hudGUI advances
    /// on Next.
    /// </summary>
    public void ReturnResponse(int _currentResponse){
    //  stores the rating for the current trial in "_responseData"
		_responseData[trialNum] = _currentResponse;
        
		//synchronize word with rating
		
		_modelData[trialNum] = _currentModel;
    }
    
    void EndingTrial(){
		
		// sets the state to idel, destories the surface and pen to make a new one 
    
        _gameState = "Idle";
		
		
		
		GameObject doomedDrawingTablet = GameObject.FindGameObjectWithTag("DrawingSurface");
	
		// only destroys the object with the tag
		
		Destroy(doomedDrawingTablet);
		
		GameObject doomedPen = GameObject.FindGameObjectWithTag("PaintBrush");
	
		// destroys the drawing surface and pen objects
		
		Destroy(doomedPen);		
		
		
		// creates new pen and drawing surface objects
		
		// position of the drawing surface
		
		Instantiate(drawingSurface, new Vector3(20, 0.2f, 0), Quaternion.identity).transform.localScale = new Vector3(4, 1, 5);
		
		// initial position of the pen
		
		Instantiate(paintBrush, new Vector3(0, 0.2f, 0), Quaternion.identity);
		
		
		// trialNum is zero-based, so the last trial is numTrials - 1.
		if(trialNum < numTrials-1){
		
			// as long as there is not the number of trails completed it will go to next trial
		
            _gameState = "NextTrial";
        }
        else{
		
			// once number of trials has been completed it will stop the game
		
            _gameState = "EndingGame";
        }
    }
    
    
    
    void NextTrial(){
    
    /* 
    We don't want to start the next trial imediately and instead wait for the user to press the "Next" button.
    This is so the player has time to read the GUI messages and not have to rush into the next trial. 
    */
    
        _gameState = "Idle";
        GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<hudGUI>().NextTrial();
    }  
    IEnumerator EndingGame(){
    
        Debug.Log("Ending Game");

        _gameState = "Idle";
        GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<hudGUI>().SendMessage("DisplayAlert", "GAME OVER!");
        
        yield return new WaitForSeconds(3);
        
        GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<hudGUI>().SendMessage("KillAlert");
        
    }
}
