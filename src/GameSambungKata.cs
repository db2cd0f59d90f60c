/*
 * Runs one round of a word-chain game in Unity, where each new word must begin with the trailing
 * piece cut from the previous word. Start binds scene objects, reads the saved record and the
 * per-letter word tables from GameStateManager, then calls Begin to set up the round for the
 * current mode. Each frame, Update reads the input field, redraws the chain from allText,
 * lastPiece and typedText, runs the turn timer and notifications, and ends the game when the
 * player's time runs out. SendText checks a word, DeleteNotUsedWordPlayer or LeaveLastPieceEnemy
 * records it, and AnimateMoveCharWord moves its leading letters into the chain. The turn then
 * passes to the computer (EnemyInput), to the online peer (OnlineManager) or back to the player.
 * SetGameOver first offers a video second chance; a later call reports scores, updates records and
 * loads the GameOver scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using Mono.Xml;
using UnityEngine;
using UnityEngine.UI;
using Reign;
using Utility;
using Assets.Scritps.Quavilio.Achievement;
using DG.Tweening;

public class GameSambungKata : MonoBehaviour
{
	/// <summary>
	/// Seconds between toggles of the underscore cursor that Update draws after the typed text.
	/// </summary>
	private const float COUNTER_TURRET = 0.5f;

	/// <summary>
	/// Once the right-hand text mesh holds more than this many characters, Update shrinks both
	/// chain meshes.
	/// </summary>
	private const int LENGTH_MAX_WORD = 7;

	/// <summary>
	/// Seconds a new or changed notification stays on screen before Update clears it.
	/// </summary>
	private const float TIMER_NOTIF = 2;

	private const int MAX_CHAR = 14;

	/// <summary>
	/// Seconds that Penalty removes from the running turn timer for a repeated or unknown word.
	/// </summary>
	private const int TIME_PENALTY = 3;

	/// <summary>
	/// When true, Update stops counting the player's timer down.
	/// </summary>
	public bool timerDebug = false;

	/// <summary>
	/// score, scoreEne and highscore are all held with this value added. Every displayed, saved or
	/// reported figure subtracts it again, as getTrueScore does.
	/// </summary>
	public static int hush = 12898000;

	/// <summary>
	/// Scratch reference that LoadData, GetMeaning, GetSameWords and EnemyInput reassign to
	/// whatever list they are searching.
	/// </summary>
	private List<string>					dataList;

	private List<List<string>> 				dataListArti;

	/// <summary>
	/// One list per letter a to z, indexed by GetStrID. Element 0 of each list is parsed as an
	/// integer base id, and the word at index k has the id base + k - 1. GetMeaning and
	/// InputNetwork both rely on this layout.
	/// </summary>
	private List<List<string>> 				dataListWord;

	private List<string>[] 					dataArrayArti = new List<string>[72];

	private Text 							textView;

	private InputField 						textInput;

	protected string 						beforeText;

	/// <summary>
	/// Letters typed after lastPiece. The candidate word is always lastPiece + typedText.
	/// </summary>
	protected string 						typedText;

	/// <summary>
	/// Trailing piece of the last accepted word, which the next word must start with. It is drawn
	/// on tmRight, and during AnimateMoveCharWord it briefly holds the whole word.
	/// </summary>
	protected string 						lastPiece;

	/// <summary>
	/// Leading letters already consumed from earlier words, drawn on tmLeft in front of lastPiece.
	/// </summary>
	protected string 						allText;

	protected string 						meaning;

	public  string							currentWord;

	private string 							enemyAnswer;

	private TextMesh 						tmLeft;

	private TextMesh 						tmRight;

	private TextMesh						tmNotif;

    private GameObject 					    panelNotif;

    private Text                            tmCurrent;

	private Text                            tmMeaning;

    private GameObject                      ppImage;

    private string                          nameUser ;

	/// <summary>
	/// Player score with hush added. SendText raises it by one per accepted word.
	/// </summary>
	protected int 							score;

	protected int							scoreEne;

	protected int 							highscore;

	private TextMesh 						scoreTm;

	private TextMesh 						recordTm;

	/// <summary>
	/// Every word used in this chain, whoever played it. SendText and InputNetwork reject a word
	/// already in it.
	/// </summary>
	protected List<String> 					answerList;

	protected List<String> 					wordList;

	/// <summary>
	/// Dictionary ids of the used words, appended alongside answerList and sent to the online peer.
	/// </summary>
	private List<int> 						idWordList;

	/// <summary>
	/// Id of the last word looked up by GetMeaning. Callers read it right after that call to append
	/// to idWordList.
	/// </summary>
	private int 							tempId;

	/// <summary>
	/// Every word of the chain with its piece and meaning. wordAnswerPlayerList below holds only
	/// the player's words and becomes GameStateManager.WordList at game over.
	/// </summary>
	private List<Word> 						wordAnswerList;

	private List<Word> 						wordAnswerPlayerList;

	/// <summary>
	/// Turn lengths in seconds, selected by idTimer. SetTimer copies the chosen one into
	/// currentTimer.
	/// </summary>
	protected float[] 						TIMER_GAMES_ARR = {11, 7, 10};
	
	private float 							timerTurret;

	private bool 							isTurret;

	/// <summary>
	/// notif is the message on screen; an empty string hides it. prevnotif is compared against
	/// notif so a changed message restarts the display countdown.
	/// </summary>
	public string 							prevnotif;

	public string							notif;

	private float 							currentTimerNotif;

	/// <summary>
	/// Set once the countdown has started for the current message and cleared when it expires, so
	/// Update loads TIMER_NOTIF only once per message.
	/// </summary>
	private bool 							flagFirstSetNotif;

	public int 								idTimer;

	/// <summary>
	/// Seconds left in the current turn. prevTimer holds last frame's value, so Update can tell a
	/// jump from normal ticking.
	/// </summary>
	protected float 						currentTimer;
	
	protected float 						prevTimer;

	private Transform 						barTimer;

	/// <summary>
	/// PauseTurn blocks typing, submission and the timer. GameOverTurn is set only by the final
	/// part of SetGameOver.
	/// </summary>
	public enum								Turn{PlayerTurn, EnemyTurn, PauseTurn, GameOverTurn};

	public ModeGame							modeGame;

	public Turn 							turnGame;

	private GameObject 						playerTurnObject;

	private GameObject 						enemyTurnObject;

	protected InputField 					inputfield;

	protected TouchScreenKeyboard 			keyboard;

    /// <summary>
    /// Stays true until the player first types. Update does not count the timer down before then,
    /// so the first turn starts when the player begins.
    /// </summary>
    private bool                            isFirstType = true;

	private bool							isSendText;

	public GameObject 						keyboardCustom;

	/// <summary>
	/// The order matters. StartSub runs before any scene lookup, ReadData must fill dataListWord
	/// before Begin picks a starting word, and Begin needs the text meshes found above. Each lookup
	/// uses an exact object name, so renaming a scene object breaks the matching line.
	/// </summary>
	void Start ()
	{
		StartSub ();

		inputfield 		= GameObject.Find("InputField").GetComponent<InputField>();
		textView 		= GameObject.Find("wordText").GetComponent<Text>();

		scoreTm = GameObject.Find("scoreValue").GetComponent<TextMesh>();
		recordTm = GameObject.Find("recordValue").GetComponent<TextMesh>();

		tmLeft 			= GameObject.Find("textMain").GetComponent<TextMesh>();
		tmRight 		= GameObject.Find("textBreak").GetComponent<TextMesh>();

		tmNotif 		= GameObject.Find("notifText").GetComponent<TextMesh>();
        panelNotif              = GameObject.Find("panelNotif"); 
        panelNotif.SetActive(false);

		keyboardCustom			= GameObject.Find("Keyboard");

		tmMeaning 		= GameObject.Find("meaningText").GetComponent<Text>();
        tmCurrent               = GameObject.Find("currentText").GetComponent<Text>();

		barTimer 		= GameObject.Find("runnerTimer").transform;
		playerTurnObject 		= GameObject.Find("PlayerTurn");
		enemyTurnObject 		= GameObject.Find("EnemyTurn");
        ppImage                 = GameObject.Find("ppImg");

		highscore = 0;
        string extensionMode = string.Empty;

        // The record key adds the extension mode name for non-casual solo games, e.g.
        // "HighScore-PlayerVSSelfPlayerCombo", and nothing for casual or versus modes. SetGameOver
        // writes the same key.
        if (GameStateManager.GetModeGame == ModeGame.PlayerVSSelf && 
            GameStateManager.GetExtensionMode != ExtensionMode.PlayerCasual)
        {
            extensionMode = GameStateManager.GetExtensionMode.ToString();
        }

		// The stored record is the true value. Begin adds hush to it afterwards.
		if(PlayerPrefs.HasKey("HighScore-" + GameStateManager.GetModeGame.ToString() + extensionMode))
			highscore = EncryptedPlayerPrefs.GetInt("HighScore-" + GameStateManager.GetModeGame.ToString() + extensionMode);

		GameStateManager.isUlang    = false;
		GameStateManager.BonusScore = 0;

		modeGame = GameStateManager.GetModeGame;

		ReadData ();

		ShowNativeKeyboard ();

		Begin();

        //Neng Bunga
        if (GameStateManager.NengBunga)
        {
            SetNengBunga(true);
        }

        Texture2D userTexture = GameStateManager.UserTexture;
        nameUser = GameStateManager.Username;
            
        if (userTexture != null && nameUser != null)
        {
            ppImage.GetComponent<SpriteRenderer>().sprite = Sprite.Create(userTexture, userTexture.GetRect(), new Vector2(0.5f, 0.5f));

            TextMesh tm = playerTurnObject.GetComponentInChildren<TextMesh>();
            // Keeps the first word of the existing player label and puts the user name after it.
            tm.text = tm.text.Split(' ')[0] + " " + nameUser;
        }

		Tracker.Instance.IsWin = false;
	}

    /// <summary>
    /// Frame 2 of the enemy sprite is the Neng Bunga look. SetIconEnemy adds 2 to its frame for the
    /// same reason.
    /// </summary>
    private void SetNengBunga(bool isSet)
    {
        if (isSet)
        {
            enemyTurnObject.GetComponentInChildren<TextMesh>().text = "Giliran Neng Bunga";
            enemyTurnObject.GetComponentInChildren<SpriteEx>().SetFrame(2);
        }
    }

	protected virtual void StartSub()
	{}


	private void SetMeaningText()
	{
		tmMeaning.text = meaning;
	}
	
	/// <summary>
	/// Update drives input polling, chain rendering, the text scale, notifications and the turn
	/// timer. Most of the game flow lives in the callbacks it triggers.
	/// </summary>
	void Update ()
	{
		UpdateSub();
		
		// Online, while the peer is moving or the game is waiting, the field is deactivated every
		// frame so nothing can be typed.
		if(GameStateManager.GetModeGame == ModeGame.ModeVSOnline &&
		   (OnlineManager.TurnMode == TurnOnline.Enemy || OnlineManager.TurnMode == TurnOnline.Wait))
		{
			inputfield.DeactivateInputField();
		}
		else
		if(turnGame == Turn.PlayerTurn)
		{
            if (inputfield.text != string.Empty)
            {
                isFirstType = false;
            }

			// A newline in the field counts as submit. The field text minus its last character,
			// lowercased, becomes typedText; e.g. "tor\n" gives "tor". The field is then cleared
			// before SendText runs.
			foreach(char c in inputfield.text)
			{
				if(c == '\n')
				{
					typedText = inputfield.text.Substring(0, inputfield.text.Length - 1).ToLower();
					inputfield.GetComponentInChildren<Text>().text = string.Empty;
					inputfield.text                                = string.Empty;
					
					SendText();
					break;
				}
			}
			// Outside online mode, lost focus or a cancelled native keyboard is answered by
			// focusing the field again on every frame.
			if(!inputfield.isFocused || inputfield.wasCanceled)
			{
				if(GameStateManager.GetModeGame != ModeGame.ModeVSOnline)
				{
					ShowNativeKeyboard();
				}
			}
			// With the native keyboard typedText simply mirrors the field each frame, while with
			// the custom keyboard InputWord builds it key by key.
			if(!GameStateManager.KeyboardCustom)
			{
				typedText = inputfield.text;
			}
		}
		else
		{
			// During any other turn the field is wiped, except against the computer.
			if(GameStateManager.GetModeGame != ModeGame.ModeVSEnemy)
			{
				inputfield.GetComponentInChildren<Text>().text = string.Empty;
				inputfield.text = string.Empty;
			}
		}
		
		scoreTm.text = getTrueScore().ToString();
		recordTm.text = (highscore - hush).ToString();
		tmLeft.text = allText;
        tmCurrent.text = currentWord;

        //Show turret
        if (isTurret)
        {
            tmRight.text = lastPiece + typedText + "_";
        }
        else
        {
            tmRight.text = lastPiece + typedText + " ";
        }



        //calculate timer

        timerTurret += Time.deltaTime;
        // Flips the cursor every COUNTER_TURRET seconds of accumulated frame time.
        if (timerTurret > COUNTER_TURRET)
        {
            isTurret = !isTurret;
            timerTurret = 0.0f;
        }

        // The shrink factor subtracts 0.18/i for each extra character i. At 9 characters, diff is
        // 2 and the scale is 1 - 0.18 - 0.09 = 0.73; at 10 it is 0.67.
        int currCharWord = tmRight.text.Length;
        
        if (currCharWord > LENGTH_MAX_WORD)
        {
            int diff = currCharWord - LENGTH_MAX_WORD;
            float finalScale = 1;

            for (int i = 1; i < diff + 1; i++)
            {
                finalScale -= ((1f / i) * 0.18f);
            }

            tmRight.transform.localScale = new Vector3(finalScale, finalScale, finalScale);
            tmLeft.transform.localScale = new Vector3(finalScale, finalScale, finalScale);
        }
        else
        {
            tmRight.transform.localScale = new Vector3(1, 1, 1);
            tmLeft.transform.localScale = new Vector3(1, 1, 1);
        }
     
        // While a message is set, the panel is activated and its tweens played once; the check on
        // active tweens avoids restarting them every frame.
        if (notif != string.Empty)
        {
            if (!DOTween.IsTweening(panelNotif.transform) && !panelNotif.active)
            {
                panelNotif.SetActive(true);
                panelNotif.GetComponent<AnimateManager>().PlayTweens();    
            }      
            

            // A first showing or a changed message resets the countdown to TIMER_NOTIF; on expiry
            // the message is cleared and the panel hidden.
            if (!flagFirstSetNotif || prevnotif != notif)
            {
	    		currentTimerNotif = TIMER_NOTIF;

                flagFirstSetNotif = true;
            }

           
		    currentTimerNotif -= Time.deltaTime;

		    if(currentTimerNotif <= 0.0f)
		    {
                flagFirstSetNotif = false;

			    notif = string.Empty;

                panelNotif.SetActive(false);
		    }

            prevnotif = notif;
        }

		// The timer running out on the player's turn ends the game. The first SetGameOver call
		// only opens the second-chance panel and sets PauseTurn, so this branch does not fire
		// again next frame.
		if(currentTimer <= 0 && turnGame == Turn.PlayerTurn)
		{
			notif = SambungKataWord.WORD_KALAH_HABIS;

			SetGameOver();
		}
		else
		{
			// The bar shows the fraction of the turn left, e.g. 5.5 of 11 seconds gives 0.5. A
			// change of more than one second since last frame, from a penalty or a reset, is
			// tweened over 0.4 s; smaller steps are set directly.
			float scaleX = currentTimer / TIMER_GAMES_ARR[idTimer];
		
			if(!DOTween.IsTweening(barTimer.transform))
			{
				if(Mathf.Abs(currentTimer - prevTimer) > 1)
				{
					barTimer.transform.DOScaleX(scaleX, 0.4f);
				}
				else
				{
					barTimer.transform.localScale = new Vector3(scaleX, 1, 1);
				}
			} 

            if(turnGame == Turn.PlayerTurn && !isFirstType && !timerDebug)
            {
			    currentTimer -= Time.deltaTime;
            }

			prevTimer = currentTimer;
		}

		tmNotif.text = notif;

	}

	protected virtual void UpdateSub()
	{}
	
	/// <summary>
	/// Reads the "word" text asset into dataList, keeping only the first space-separated token of
	/// each line.
	/// </summary>
	public void LoadData()
	{
		StringReader 	readData 	= null;
		dataList 					= new List<string>();
		
		UnityEngine.Object data   	= Resources.Load("word", typeof(TextAsset));
		
		Debug.Log("------- > " + data.name);
		readData 					= new StringReader (((TextAsset) data).text);
		
		List<string> readList 		= new List<string>();
		
		if (readData == null) 
		{
			print("data not found or not readable");
		}
		else
		{
			string line;
			while((line = readData.ReadLine()) != null)
			{
				readList.Add(line.Split(' ')[0]);
			}
		}
		
		dataList = readList;
		
		Debug.Log("Count : " + dataList.Count);
		
		Debug.Log("Word 2 : " + dataList[2]);
	}

	/// <summary>
	/// Takes references to the word and meaning tables already held by GameStateManager; nothing is
	/// parsed here.
	/// </summary>
	public void ReadData()
	{
		dataListArti = GameStateManager.DataListArti;
		dataListWord = GameStateManager.DataListWord;
	}

	/// <summary>
	/// Sets up the round for the mode. Solo and computer games, and an online player whose turn it
	/// is with no match in progress, fall through to a fresh random word with the player to move.
	/// </summary>
	void Begin()
	{
		if(modeGame == ModeGame.PlayerVSSelf)
		{
			enemyTurnObject.SetActive(false);
		}			
		GameStateManager.IsWin 	= false;
		// Converts the true record read in Start into the offset form used everywhere else.
		highscore 				+= hush;

		score = scoreEne 		= hush;
		typedText 				= string.Empty;
		allText 				= string.Empty;

		if(modeGame == ModeGame.ModeVSOnline)
		{
			turnGame = Turn.PlayerTurn;
			
			// host
			if(OnlineManager.TurnMode != TurnOnline.Player)
			{
				// The side not on turn shows a placeholder split across allText and lastPiece and
				// returns without a starting word. If the match data already carries a turn rather
				// than "begin", InputNetworkDataOnly rebuilds that state.
				turnGame = Turn.EnemyTurn;
				allText = "Tung";
				lastPiece = "gu Lawan";
                currentWord = string.Empty;
                meaning = " ";
                SetMeaningText();
				
				answerList = new List<string>();
				wordAnswerList = new List<Word>();
				wordAnswerPlayerList = new List<Word>();
				idWordList = new List<int>();
				
				OnlineManager.WaitPlayer();

				// animasi text tungguan clien
				SetPieceColor();
				playerTurnObject.transform.DOKill();
				enemyTurnObject.transform.DOKill();
				playerTurnObject.transform.DOMoveX(-3.2f, 0.85f).SetEase(Ease.InBack).SetDelay(1f);
				enemyTurnObject.transform.DOMoveX(1.4f, 0.85f).SetDelay(0.8f).SetEase(Ease.OutBack).SetDelay(1f);
				
				if(OnlineManager.MatchData.Data != null &&
				   OnlineManager.GetString(OnlineManager.MatchData.Data) != "begin")
				{
					setDeFocusInput();
					InputNetworkDataOnly(OnlineManager.GetString(OnlineManager.MatchData.Data));
				}
				
				return;
			}
			// client
			else
			{
				// A player on turn who joins with a turn already in the match data pauses and
				// waits to continue instead of starting a new word.
				if(OnlineManager.MatchData.Data != null &&
				   OnlineManager.GetString(OnlineManager.MatchData.Data) != "begin")
				{
					
					turnGame = Turn.PauseTurn;
					OnlineManager.TurnMode = TurnOnline.Wait;
					
					answerList = new List<string>();
					wordAnswerList = new List<Word>();
					wordAnswerPlayerList = new List<Word>();
					wordAnswerPlayerList = new List<Word>();
					idWordList = new List<int>();
					
					allText = "Si";
					lastPiece = "ap?";
					currentWord = string.Empty;
					meaning = " ";
					SetMeaningText();
					
					SetPieceColor();
					setDeFocusInput();
					
					OnlineManager.PlayerWaitToContinue();
					return;
				}
			}
		}
		else
		{
			turnGame = Turn.PlayerTurn;
		}
		
		// The lists are reset before SetRandomWord because it appends the starting word to them.
		answerList     			= new List<string>();
		wordAnswerList 			= new List<Word>();
		wordAnswerPlayerList 	= new List<Word>();
		idWordList 				= new List<int>();
		
		SetRandomWord();

		SetPieceColor();
		SetTimer();
	}
	
	/// <summary>
	/// Picks a random dictionary entry as the opening word, retrying until it fits. "makan" gives
	/// the piece "kan", so "ma" goes to allText and the player must start with "kan".
	/// </summary>
	void SetRandomWord()
	{
		int rndHurufAlpabet 	= UnityEngine.Random.Range(0, 26); 

		int rndWordLimit 		= UnityEngine.Random.Range(0, dataListWord[rndHurufAlpabet].Count);

		string rndWord 			= dataListWord[rndHurufAlpabet][rndWordLimit];
		
		// The retry skips words outside 4 to 5 letters, hyphenated words and the first two list
		// slots (slot 0 is the base-id entry). It retries by recursion until a word passes.
		if(rndWord.Length > 5 || rndWordLimit < 2 || rndWord.Length < 4 || rndWord.Contains("-"))
		{
			SetRandomWord();
			return;
		}

		lastPiece 				= GetLastPieceWord(rndWord);

		// LastIndexOf finds where the piece begins, so the text before it becomes the consumed
		// part of the chain.
		string firstpiece 		= rndWord.Substring(0, rndWord.LastIndexOf(lastPiece));
		
		allText 				+= firstpiece;
		currentWord 			= rndWord;
		
		meaning					= GetMeaning(rndWord);
		SetMeaningText();
		
		wordAnswerList.Add(new Word(rndWord, lastPiece, meaning));
		answerList.Add(rndWord);
		idWordList.Add(tempId);
	}

	/// <summary>
	/// Looks up and cleans the definition of a word, and sets tempId as a side effect. The word
	/// must be present in its letter bucket, because the first exact match is used.
	/// </summary>
	public string GetMeaning(string tempWord)
	{
		dataList 			= dataListWord[GetStrID(tempWord.ToLower()[0])];

		var res 			= dataList.FindAll(delegate(string s)
		  {
			  return s.Equals(tempWord);
		  });

		// The id is base + index - 1. With base 1200 and the word at index 5, the id is 1204.
		var id 				= int.Parse(dataList[0]) + dataList.IndexOf(res[0]) - 1;

		tempId 				= id;

		print("ID Word = " + id);

		// Meanings are stored in blocks of 500. Id 1204 reads block 2, entry 204.
		meaning 			= GameStateManager.DataArrayArtiAt(id/500)[id % 500];

		return CleanMeaning(meaning);
	}

	/// <summary>
	/// Restarts the turn at the full length for idTimer. Subclasses may override it.
	/// </summary>
	public virtual void SetTimer()
	{
		currentTimer 		= TIMER_GAMES_ARR[idTimer];
	}
	
	[Signal]
	void CallInput()
	{
		GameObject textField = GameObject.Find("textField");
		textField.GetComponent<GuiTextField>().CallTextField();
	}
	
	[Signal]
	private void SendTextHit()
	{
		SendText();
	}
	
	/// <summary>
	/// Checks lastPiece + typedText, e.g. "kan" + "tor" gives "kantor". An empty answer costs no
	/// time, a repeat or an unknown word triggers Penalty, and a dictionary word scores one point
	/// and starts the hand-over animation.
	/// </summary>
	protected virtual void SendText()
	{
		string word 			= lastPiece + typedText;

		print("text :"+ word);
		if(typedText == string.Empty)
		{
			SoundEffectsHelper.instance.MakeWrongSound();
			notif 				= SambungKataWord.WORD_KALAH_NO_ANSWER;

			return;
		}

		// The repeat check runs before the dictionary check, so a used word is always reported as
		// a repeat.
		if(answerList.Contains(word))
		{
			notif                    = SambungKataWord.WORD_KALAH_ULANG + word;
			GameStateManager.isUlang = true;
			
			Penalty();
			return;
		}



		List<string> datalistWord = GetSameWords(word);
		if(datalistWord.Count > 0)
		{
			score++;
			
			SoundEffectsHelper.instance.MakeCorrectSound();

			// These are captured before DeleteNotUsedWordPlayer replaces lastPiece. The online
			// message needs the old piece and the typed letters.
			var lastPieceID      = lastPiece.ToLower();
			var firstPieceID     = typedText.ToLower();


			// The turn is paused while the animation runs. Against the computer it stays paused
			// until AnimateMoveCharWord calls SetEnemyMove.
			DeleteNotUsedWordPlayer(word);

			turnGame = Turn.PauseTurn;
			
			if(modeGame == ModeGame.ModeVSEnemy)
			{
			}
			else
			if(modeGame == ModeGame.ModeVSOnline)
			{
				turnGame = Turn.PauseTurn;
				setDeFocusInput();

				// The chain text is sent as it stands, before the coroutine appends the new word's
				// leading letters.
				OnlineManager.SendTurnData(allText, lastPieceID, firstPieceID, score, scoreEne, idWordList);
			}
			else
			{
				// In solo modes the player may type again right away with a full timer.
				// AnimateMoveCharWord sets the turn and timer once more when it finishes.
				turnGame = Turn.PlayerTurn;
				
				SetTimer();
			}
		}
		else
		{
			print("go");
			notif = SambungKataWord.WORD_KALAH_BAKU;

			Penalty();
		}
	}

	/// <summary>
	/// Frame 0 is used on the player's turn and frame 1 on the enemy's. Both are shifted by 2 in
	/// Neng Bunga mode.
	/// </summary>
	private void SetIconEnemy(int p)
	{
        if (GameStateManager.NengBunga)
        {
            p += 2;
            
        }
        if (enemyTurnObject.GetComponentInChildren<SpriteEx>() != null)
        {
            enemyTurnObject.GetComponentInChildren<SpriteEx>().SetFrame(p);
        }
		
	}

	/// <summary>
	/// Clears the attempt and takes TIME_PENALTY seconds. If that empties the timer, the turn is
	/// paused at once so Update's own timeout check cannot also fire, and SetGameOver runs half a
	/// second later.
	/// </summary>
	protected void Penalty()
	{
		typedText = string.Empty;

		SoundEffectsHelper.instance.MakeWrongSound();
		
		currentTimer -= TIME_PENALTY;

		if(currentTimer <= 0)
		{
			Invoke("SetGameOver", 0.5f);

			turnGame = Turn.PauseTurn;
		}
	}

    /// <summary>
    /// Ends the turn immediately with an empty timer and a paused turn. SetGameOver follows after
    /// 0.4 s.
    /// </summary>
    protected void SetGameOverSuddenDeath()
    {
        currentTimer = 0;
        turnGame = Turn.PauseTurn;
        Invoke("SetGameOver", 0.4f);
    }
	
	/// <summary>
	/// Slides the player label out and the enemy label in, and starts a fresh timer for the enemy.
	/// In a computer game the end of the slide leads to EnemyInput.
	/// </summary>
	void SetEnemyMove()
	{
		playerTurnObject.transform.DOMoveX(-3.2f, 0.85f).SetEase(Ease.InBack).OnComplete(CompleteAnimatePlayerTurn);
		turnGame = Turn.EnemyTurn;
		if(modeGame != ModeGame.ModeVSOnline)
		{
            SetIconEnemy(1);
		}
		enemyTurnObject.transform.DOMoveX(1.4f, 0.85f).SetDelay(0.8f).SetEase(Ease.OutBack);
		SetTimer();
	}
	
	/// <summary>
	/// Pins the label at its final x and, against the computer, schedules its move one second
	/// later.
	/// </summary>
	private void CompleteAnimatePlayerTurn()
	{
		playerTurnObject.transform.SetPositionX(-3.2f);
		
		if(modeGame == ModeGame.ModeVSEnemy)
		{
			Invoke("EnemyInput", 1);
		}
	}
	
	private void CompleteAnimateEnemyTurn()
	{
		enemyTurnObject.transform.SetPositionX(3.2f);
	}

	/// <summary>
	/// Returns every entry in the word's letter bucket whose first token equals the lowercased
	/// word. A non-empty result means the word is accepted.
	/// </summary>
	protected List<string> GetSameWords(string word)
	{
        print("here");
		// A null word becomes a space so indexing its first character still works. GetStrID then
		// maps the space to bucket 0.
		if(word == null) word = " ";

		var lowerWord = word.ToLower();
		
		dataList = dataListWord[GetStrID(lowerWord[0])];
		
		var res = dataList.FindAll(delegate(string s)
	  	{
          return s.Split(' ')[0].Equals(lowerWord);
      	});
		
		return res;
	}

	/// <summary>
	/// Records a word the player has just made. Its new trailing piece becomes lastPiece, and the
	/// part before the piece is animated into the chain. "kantor" gives the piece "tor" and moves
	/// "kan".
	/// </summary>
	protected void DeleteNotUsedWordPlayer(string tempWord)
	{
		lastPiece 					= GetLastPieceWord(tempWord.ToLower());

		var index                   = tempWord.LastIndexOf(lastPiece);
		print("String  ID:" + index);
		string resultDelete 		= tempWord.Substring(0, index);
		print("String  piece:" + resultDelete);
		
		meaning 					= GetMeaning(tempWord);
		meaning 					= CleanMeaning(meaning);

		SetMeaningText();

		currentWord 				= tempWord;

		wordAnswerList.Add(new Word(tempWord, lastPiece, meaning));
		wordAnswerPlayerList.Add(new Word(tempWord, lastPiece, meaning));
		
		answerList.Add(tempWord);
		idWordList.Add(tempId);

		// The coroutine decides whose turn follows, so nothing after this call may change
		// turnGame.
		StartCoroutine(AnimateMoveCharWord(resultDelete, tempWord));
	}
	
	/// <summary>
	/// Shows the whole word as lastPiece, then every 0.2 s moves its first letter into allText.
	/// "kantor" goes to "antor", "ntor", "tor" while allText gains k, a, n. wordNotUsed must be a
	/// prefix of wordTyped.
	/// </summary>
	IEnumerator AnimateMoveCharWord(string wordNotUsed, string wordTyped)
	{
		typedText = string.Empty;

		lastPiece = wordTyped;
		yield return new WaitForSeconds(0.2f);
		
		if(wordNotUsed != string.Empty)
		{
			for(var i = 0; i < wordNotUsed.Length; i++)
			{
				allText += wordNotUsed[i];
				lastPiece = lastPiece.Remove(0, 1);
				yield return new WaitForSeconds(0.2f);
			}	
		}
		SetPieceColor();
		
		// EnemyTurn here means the computer or the peer just played, so the turn returns to the
		// player with a cleared field and a full timer.
		if(turnGame == Turn.EnemyTurn)
		{
			playerTurnObject.transform.DOMoveX(-1.4f, 0.85f).SetDelay(0.8f).SetEase(Ease.OutBack);
			turnGame = Turn.PlayerTurn;
			inputfield.text                                     = string.Empty;
			inputfield.GetComponentInChildren<Text>().text = string.Empty;
			if(modeGame != ModeGame.ModeVSOnline)
			{
				SetIconEnemy(0);
			}	
			enemyTurnObject.transform.DOMoveX(3.2f, 0.85f).SetEase(Ease.InBack).OnComplete(CompleteAnimateEnemyTurn);

			SetTimer();
		}
		else
		{
			// After the player's word, versus modes hand the turn to the opponent; solo modes give
			// it back to the player.
			if(modeGame == ModeGame.ModeVSEnemy || modeGame == ModeGame.ModeVSOnline)
			{
				SetEnemyMove();
			}
			else{
				turnGame = Turn.PlayerTurn;
				SetTimer();
			}
		}
	}
	
	/// <summary>
	/// Tints the trailing piece: one random channel gets a value from 81 to 140, the first of the
	/// other two gets 81 and the last gets 141. With index 1 chosen, red is 81, green is random and
	/// blue is 141.
	/// </summary>
	void SetPieceColor()
	{
		float [] color 		= new float[3];

		var gantiIndex 		= UnityEngine.Random.Range(0, 3);
		var flagSet 		= false;

		for(var i = 0; i < 3; i++)
		{
			if(i != gantiIndex)
			{
				if(!flagSet)
				{
					color[i] 	= 81;
					flagSet 	= true;
				}
				else
				{
					color[i] 	= 141;					
				}

				continue;
			}

			color[i] = UnityEngine.Random.Range(81, 141);
		}

		tmRight.renderer.material.color 		= new Color(color[0]/255, color[1]/255, color[2]/255);
	}
	
	/// <summary>
	/// The computer's move: choose a random unused, unhyphenated dictionary word that extends
	/// lastPiece + typedText and is longer than it. If there is none, the player wins through
	/// CallWin.
	/// </summary>
	[Signal]
	void EnemyInput() 
	{
		turnGame 			= Turn.EnemyTurn;
		
		string typedWord 	= lastPiece + typedText;
		
		var changeCase 		= typedWord.ToLower();
		
		dataList 			= dataListWord[GetStrID(changeCase[0])];
		
		var res 			= dataList.FindAll(delegate(string s)
		{
			return s.StartsWith(changeCase) && !s.Equals(changeCase);
		});
		
		Debug.Log ("data get count :" + res.Count);
		
		// Removing while walking needs i-- so the element that slides into slot i is still
		// checked.
		for(var i = 0; i < res.Count;i++)
		{
			var word  = res[i];

			if(answerList.Contains(word) || word.Contains("-"))
			{
				res.RemoveAt(i);
				i--;
			}
		}		
		
		if(res.Count == 0)
		{
			CallWin();
			return;
		}
		
		var rndResult = UnityEngine.Random.Range(0, res.Count);
		var result = res[rndResult].Split(' ')[0]; 
		
		// This local shadows the field. The tempId later read by LeaveLastPieceEnemy is the one
		// set inside GetMeaning below.
		var tempId = int.Parse(dataList[0]) + dataList.IndexOf(res[rndResult]) - 1;
		
		print("ID Word = " + tempId);
		
		meaning = GetMeaning(result);
		
		meaning = CleanMeaning(meaning);

		SetMeaningText();

		currentWord = result;

		GameObject.Find("wordText").GetComponent<Text>().text = result;
		GameObject.Find("meaningText").GetComponent<Text>().supportRichText = true;
		GameObject.Find("meaningText").GetComponent<Text>().text = meaning;	
		
		enemyAnswer = result;
		lastPiece = result;
		
		// The whole word stays shown as lastPiece for one second before LeaveLastPieceEnemy cuts
		// it into the chain.
		Invoke("LeaveLastPieceEnemy", 1);
	}

	/// <summary>
	/// Turns the dictionary's HTML into text for Unity's rich-text label. A dash is put between the
	/// bold and italic parts, line breaks become newlines, superscripts become " - " separators,
	/// and the html wrapper is dropped, while the b and i tags stay.
	/// </summary>
	private string CleanMeaning(string meanWord)
	{
		meanWord = meanWord.Replace("b> <i", "b> - <i");
		meanWord = meanWord.Replace("</i> <b>", " </i><b>");
		meanWord = HtmlParser.Tidy (meanWord);

		meanWord = meanWord.Replace("<br/>", "\n");
		meanWord = meanWord.Replace("<sup>", string.Empty);
		meanWord = meanWord.Replace("</sup>", " - ");

		meanWord = meanWord.Replace("<html>", string.Empty);
		meanWord = meanWord.Replace("</html>", string.Empty);

		return meanWord;
	}

	[Signal]
	void RestartButton() 
	{
		Restart();
	}
	
	/// <summary>
	/// Starts a new chain at zero score. The used-word lists are kept as they are.
	/// </summary>
	void Restart()
	{
		typedText = string.Empty;
		
		allText = string.Empty;
		lastPiece = string.Empty;
		
		turnGame = Turn.PlayerTurn;
		
		SetRandomWord();
		
		score = hush;
	}
	
	/// <summary>
	/// Handles the custom keyboard. "back", "space", "clear" and "ok" are commands, and any other
	/// string is appended to the typed letters.
	/// </summary>
	[Signal]
	void InputWord(string s)
	{
        // The first key press refills the timer and ends the grace period, even if it arrives
        // outside the player's turn.
        if (isFirstType)
        {
            SetTimer();
            isFirstType = false;
        }

        if(turnGame != Turn.PlayerTurn)
			return;
		
		switch(s)
		{
		case "back":
			if(typedText.Length > 0)
			{
				typedText = typedText.Remove(typedText.Length - 1);
			}
			SoundEffectsHelper.instance.MakeKeyBackSound();
			break;
		case "space":
			typedText += " ";
			break;
		case "clear":
			typedText = string.Empty;
			SoundEffectsHelper.instance.MakeKeyBackSound();
			break;
		case "ok":
			SendText();
			SoundEffectsHelper.instance.MakeKeyEnterSound();
			break;
		default:
			typedText += s;
			if(keyboard != null) keyboard.text += s;
			SoundEffectsHelper.instance.MakeKeyDownSound();
			break;
			
		}
	}

	/// <summary>
	/// One second chance per game through a rewarded video, and none in online mode or after a win.
	/// </summary>
	public bool secondaryChance = true;
    private void SetGameOver()
    {
		// The first game over of a lost game only opens the video panel. A completed close of the
		// panel, or a later call, runs the real game over below.
		if(secondaryChance &&
		   modeGame != ModeGame.ModeVSOnline && !GameStateManager.IsWin)
		{
			secondaryChance = false;
			turnGame = Turn.PauseTurn;

            VideoAdsManager vamanager = FindObjectOfType<VideoAdsManager>();
            vamanager.ShowPanel(CloseVideoPanel, ResultVideo, OKClickPanel);

			return;
		}

        // From here on the game is over for real: the turn locks at GameOverTurn and the results
        // are recorded.
        panelNotif.SetActive(true); 
        turnGame        = Turn.GameOverTurn;
        textView.text   = "Kalimat Anda : ";

		string allResult = string.Empty;
		// Joins the used words with spaces and a closing period, e.g. "makan kantor.".
		foreach(string s in answerList)
		{
			allResult += s + " ";
		}
		
		if(allResult.Length > 0)
		{
			allResult = allResult.Remove(allResult.Length - 1);
			allResult += '.';
		}
		
		// GameStateManager.isNG records whether the final piece contains "ng".
		if(lastPiece.Contains("ng")) 
		{
			GameStateManager.isNG = true;
		}
		else
		{
			GameStateManager.isNG = false;
		}

		GameStateManager.WordList = wordAnswerPlayerList;

		answerList 				  = new List<string>();
		int extensionMode = 0;

		if(modeGame == ModeGame.PlayerVSSelf) 
		{
            extensionMode = 1;

			switch(GameStateManager.GetExtensionMode)
			{
			case ExtensionMode.PlayerCasual:
                extensionMode = 1;
				break;
				
			case ExtensionMode.PlayerCombo:
                extensionMode = 2;
				break;
				
			case ExtensionMode.PlayerSuddenDeath:
                extensionMode = 4;
				break;
				
			case ExtensionMode.PlayerTimer:
                extensionMode = 3;
				break;
				
			default:
                extensionMode = 1;
				break;

			}
	    }

		// random nama karena nama di google tidak selalu ada
		string playerName = "player " + UnityEngine.Random.Range(0, 1000);

		if(EncryptedPlayerPrefs.HasKey("namethunder"))
			playerName = EncryptedPlayerPrefs.GetString("namethunder");
		
		string leaderBoardID = "LEADERBOARD_ID_CLASSIC";

		// Picks the leaderboard for the mode; solo modes are split by extension mode. The true
		// score plus BonusScore is then reported to it.
		switch(GameStateManager.GetModeGame)
		{
		case ModeGame.PlayerVSSelf:
			switch(GameStateManager.GetExtensionMode)
			{
			case ExtensionMode.PlayerCasual:
				leaderBoardID = "LEADERBOARD_ID_CLASSIC";
				break;
				
			case ExtensionMode.PlayerCombo:
				leaderBoardID = "LEADERBOARD_ID_COMBO";
				break;
				
			case ExtensionMode.PlayerSuddenDeath:
				leaderBoardID = "LEADERBOARD_ID_SUDDEN_DEATH";
				break;
				
			case ExtensionMode.PlayerTimer:
				leaderBoardID = "LEADERBOARD_ID_TIME";
				break;
				
			default:
				leaderBoardID = "LEADERBOARD_ID_CLASSIC";
				break;

			}
			break;
		case ModeGame.ModeVSEnemy:
			leaderBoardID = "LEADERBOARD_ID_VS_COMPUTER";
			break;
		case ModeGame.ModeVSOnline:
			leaderBoardID = "LEADERBOARD_ID_VS_ONLINE";
			break;
		}

        // Submit to gamecenter
		Social.ReportScore(score - hush + GameStateManager.BonusScore, leaderBoardID, success =>
        	{
				print("Succes Submit");
			});
        print("Nice Move");

		GameStateManager.NewScore = false;
		
		// highscore holds the offset and BonusScore does not, so both sides of the comparison
		// carry exactly one hush. A new best sets NewScore for the result screen.
		if(highscore < (score + GameStateManager.BonusScore) || highscore == 0)
		{
			highscore = score + GameStateManager.BonusScore;

			GameStateManager.NewScore = true;
		}

		string extensionModeString = string.Empty;
        if (GameStateManager.GetModeGame == ModeGame.PlayerVSSelf && 
            GameStateManager.GetExtensionMode != ExtensionMode.PlayerCasual)
        {
            extensionModeString = GameStateManager.GetExtensionMode.ToString();
        }

		
		// tracking achievement
		if(GameStateManager.GetModeGame == ModeGame.PlayerVSSelf)
		{
			switch(GameStateManager.GetExtensionMode)
			{
			case ExtensionMode.PlayerCasual:
				Tracker.Instance.HiScoreKlasik = highscore - hush;
				Tracker.Instance.NPlayKlasik++;
				break;
				
			case ExtensionMode.PlayerCombo:
				Tracker.Instance.HiScoreCombo = highscore - hush;
				Tracker.Instance.NPlayCombo++;
				break;
				
			case ExtensionMode.PlayerSuddenDeath:
				Tracker.Instance.HiScoreSuddenDeath = highscore - hush;
				Tracker.Instance.NPlaySuddenDeath++;
				break;
				
			case ExtensionMode.PlayerTimer:
				Tracker.Instance.HiScoreTime = highscore - hush;
				Tracker.Instance.NPlayTime++;
				break;
				
			}
		}
		else
		if(GameStateManager.GetModeGame == ModeGame.ModeVSEnemy)
		{
			if(GameStateManager.IsWin)
			{
				Tracker.Instance.HiScoreWinBung = highscore - hush;
				Tracker.Instance.IsWin = true;
			}
			else
			{
				Tracker.Instance.HiScoreLawanBung = highscore - hush;
			}
			Tracker.Instance.NPlayLawanBung++;
		}
		else
		if(GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
		{
			Tracker.Instance.HiScoreLawanPemain = highscore - hush;
			Tracker.Instance.NPlayLawanPemain++;
		}
		
		// Adds the player's words to the tracker's word collection, skipping those it already
		// contains.
		foreach(Word w in GameStateManager.WordList)
		{
			if(!Tracker.Instance.AllWords.Contains(w))
				Tracker.Instance.AllWords.Add(w);
		}
		
		Tracker.Instance.Save();

		// The record is saved as a true value under the same key that Start reads.
		EncryptedPlayerPrefs.SetInt("HighScore-" + GameStateManager.GetModeGame.ToString() + extensionModeString, highscore - hush);

		GameStateManager.Score 	  = score - hush;
		GameStateManager.HighScore = highscore - hush;
		
		// An online loss is reported to the peer through SendLoseData without loading the result
		// scene here. Wins and offline games load it after one second.
		if(modeGame == ModeGame.ModeVSOnline)
		{
			extensionMode             = 2;
			if(!GameStateManager.IsWin)
			{
				OnlineManager.SendLoseData();
			}
			else
			Invoke("GoGameOverScreen", 1);
		}
		else
		{
			Invoke("GoGameOverScreen", 1);
		}
	}
	
	public int getTrueScore()
	{
		return score - hush;
	}
	
	/// <summary>
	/// Hides the native keyboard, if one was opened, before loading the GameOver scene.
	/// </summary>
	public virtual void GoGameOverScreen()
	{
		if(keyboard != null){
			keyboard.active = false;
		}
		Application.LoadLevel("GameOver");
	}

	/// <summary>
	/// Records the computer's word like DeleteNotUsedWordPlayer does, but leaves it out of
	/// wordAnswerPlayerList. Because turnGame is EnemyTurn, the coroutine ends by handing the turn
	/// back to the player.
	/// </summary>
	void LeaveLastPieceEnemy()
	{
		string tempWord 			= enemyAnswer; 

		lastPiece 					= GetLastPieceWord(tempWord.ToLower());

		var index                   = tempWord.LastIndexOf(lastPiece);
		string resultDelete 		= tempWord.Substring(0, index);
		
		print("String  piece enemy:" + resultDelete);
		answerList.Add(enemyAnswer.ToLower());
		wordAnswerList.Add(new Word(enemyAnswer.ToLower(), lastPiece, meaning));
		
		idWordList.Add(tempId);
		
		StartCoroutine(AnimateMoveCharWord(resultDelete, tempWord));
	}
	
	/// <summary>
	/// The player wins because the computer found no word. The bonus is half the true score with
	/// integer division, e.g. 7 gives 3, and since IsWin is set, SetGameOver skips the second
	/// chance.
	/// </summary>
	public void CallWin()
	{
		notif 						= SambungKataWord.WORD_KALAH_LANGKAH;
		
		GameStateManager.IsWin 		= true;
		GameStateManager.BonusScore = (score - hush)/2;
		
		Invoke("SetGameOver", 2);
	}
	
	/// <summary>
	/// Same as CallWin for the online opponent, with a shorter one-second delay.
	/// </summary>
	public void CallWinOnline()
	{
		notif 						= SambungKataWord.WORD_TEMEN_KALAH_LANGKAH;
		
		GameStateManager.IsWin 		= true;
		GameStateManager.BonusScore = (score - hush)/2;	
		
		Invoke("SetGameOver", 1);
	}
	
	/// <summary>
	/// Maps 'a' to 'z' onto buckets 0 to 25. Any other character, including a space or an uppercase
	/// letter, maps to bucket 0.
	/// </summary>
	private int GetStrID(char c)
	{
		int huruf = c - 'a';
		if(huruf < 0 || huruf > 25)
		{
			WrongInput();
			return 0;
		}
		return huruf;
	}
	
	private void WrongInput()
	{}

	/// <summary>
	/// Cuts the trailing piece with the same two passes as the one-argument overload, with the
	/// first-pass stopping rules swapped. A vowel reached after a short consonant run resets the
	/// run and keeps scanning, while a vowel after a vowel ends the pass. It also writes the result
	/// into the wordText label.
	/// </summary>
	public string GetLastPieceWord(string wordCurrent, int idStringCut)
	{
		string result               = string.Empty;
		
		string[] data 				= wordCurrent.Split(' ');
        string wordLine             = data[0];
		int length 					= wordLine.Length;
		
		bool isDone 				= false;
		
		string currStr 				= string.Empty;
		
		char lastStr 				= 'z';
		
		char lastChar 				= wordLine[wordLine.Length - 1];
		
		var konsonanArr 			= new List<char>();
		
		for(int i = (length - 1); i >= 0; i--)
		{	
			currStr = wordLine[i] + currStr;
			
			if(!checkVokal(wordLine[i]))
			{
				konsonanArr.Add(wordLine[i]);
			}
			else
			if(currStr.Length > 2 && !checkVokal(lastStr))
			{
				print("i :" + i);
				if(konsonanArr.Count > 2)
				{
					print("test sebelum :" + currStr);
					var idData = konsonanArr.Count;
					if(this.checkKonsonanSambung(konsonanArr[idData-1], konsonanArr[idData-2]))
					{
						currStr = currStr.Remove(0, 3);
					}
					else
					{
						currStr = currStr.Remove(0, 2);
					}
					print("test here :" + currStr);
					
					isDone = true;
					
					break;
				}
				else
				{
					konsonanArr = new List<char>();
					print("j :" + i);
				}
			}
			else
			if(checkVokal(wordLine[i]) && currStr.Length > 1)
			{
				print("test sana");
				konsonanArr = new List<char>();
				break;
			}
			
			lastStr = wordLine[i];
		}
		if(!isDone)
		{		
			currStr = string.Empty;
			
			lastStr = 'z';
			
			lastChar = wordLine[wordLine.Length - 1];
			
			for(int i = (length - 1); i >= 0; i--)
			{
				currStr = wordLine[i] + currStr;
				
				if(i < (length - 2) && checkVokal(lastStr) && checkVokal(wordLine[i]))
				{
					
					currStr = currStr.Remove(0, 1);
					
					break;
				}
				
				if(!checkVokal(wordLine[i]) && i != (length - 1) && checkVokal(lastStr) && !checkKonsonanFirstSambung(wordLine[i]))
				{
					break;
				}
				
				if(checkKonsonanFirstSambung(lastStr) && currStr.Length > 2)
				{
					if(checkKonsonanSambung(wordLine[i], lastStr))
					{
						break;
					}
					else
					{

                       if (currStr.Length > 2)
                       {
                          currStr = currStr.Remove(0, 1);
                          break;
                       }

					}
				}
				
				lastStr = wordLine[i];
			}
		}
		
		result = currStr;
		
		GameObject.Find("wordText").GetComponent<Text>().text = result;
		
		return result;
	}
	
	
	
	/// <summary>
	/// Finds the trailing piece a next word must start with, using only the first space-separated
	/// token. The first pass cuts at a run of three or more consonants, e.g. "kontras" gives
	/// "tras". Otherwise the second pass keeps the last syllable, e.g. "makan" gives "kan",
	/// "kantor" gives "tor" and "bunga" gives "nga". The result is also written into the wordText
	/// label.
	/// </summary>
	public string GetLastPieceWord(string wordCurrent)
	{
		string result = string.Empty;
		
		string[] data = wordCurrent.Split(' ');
        string wordLine = data[0];

		int length = wordLine.Length;
		
		bool isDone = false;
		
		string currStr = string.Empty;
		
		char lastStr = 'z';
		
		char lastChar = wordLine[wordLine.Length - 1];
		
		var konsonanArr = new List<char>();
		
		// The first pass walks backwards, collecting consonants. When a vowel follows a consonant
		// at least two characters from the end, a run of more than two consonants finishes the
		// cut; a shorter run stops the pass.
		for(int i = (length - 1); i >= 0; i--)
		{	
			currStr = wordLine[i] + currStr;
			
			if(!checkVokal(wordLine[i]))
			{
				konsonanArr.Add(wordLine[i]);
			}
			else
			if(currStr.Length > 2 && !checkVokal(lastStr))
			{
				if(konsonanArr.Count > 2)
				{
					print("test sebelum :" + currStr);
					var idData = konsonanArr.Count;
					// Index idData-1 is the consonant nearest the vowel. If it and the next one
					// form ny, ng, kh or sy, the vowel and that pair are dropped (three
					// characters); otherwise only the vowel and one consonant are dropped.
					// "ontras" loses "on" and gives "tras".
					if(this.checkKonsonanSambung(konsonanArr[idData-1], konsonanArr[idData-2]))
					{
						currStr = currStr.Remove(0, 3);
					}
					else
					{
						currStr = currStr.Remove(0, 2);
					}
					print("test here :" + currStr);
					
					isDone = true;
					
					break;
				}
				else
				{
					konsonanArr = new List<char>();

                    break;
				}
			}
			else
			if(checkVokal(wordLine[i]) && currStr.Length > 1)
			{
				print("test sana");
				konsonanArr = new List<char>();
			}
			
			lastStr = wordLine[i];
		}
		// The second pass rebuilds from the end and stops at the first consonant that starts a
		// syllable. The pairs ng, ny, kh and sy stay together, and at a vowel-vowel boundary the
		// front vowel is dropped.
		if(!isDone)
		{		
			currStr = string.Empty;
			
			lastStr = 'z';
			
			lastChar = wordLine[wordLine.Length - 1];
			
			for(int i = (length - 1); i >= 0; i--)
			{
				currStr = wordLine[i] + currStr;
				
				if(i < (length - 2) && checkVokal(lastStr) && checkVokal(wordLine[i]))
				{
					
					currStr = currStr.Remove(0, 1);
					
					break;
				}
				
				// A consonant before a vowel ends the piece unless it is g, h, r or y, which may
				// close a two-letter pair with the letter in front. In "kantor" the scan stops at
				// 't' and keeps "tor".
				if(!checkVokal(wordLine[i]) && i != (length - 1) && checkVokal(lastStr) && !checkKonsonanFirstSambung(wordLine[i]))
				{
					break;
				}
				
				// When the previous letter was g, h, r or y, a valid pair ("ng" in "bunga") stops
				// the scan with the pair kept; otherwise the front letter is dropped and the scan
				// stops.
				if(checkKonsonanFirstSambung(lastStr) && currStr.Length > 2)
				{
					if(checkKonsonanSambung(wordLine[i], lastStr))
					{
						break;
					}
					else
					{
						if(currStr.Length > 2)
						{
							currStr = currStr.Remove(0, 1);
							break;
						}
					}
				}
				
				lastStr = wordLine[i];
			}
		}
		
		result = currStr;
		
		GameObject.Find("wordText").GetComponent<Text>().text = result;
		
		return result;
	}
	
	/// <summary>
	/// Letters that can be the second half of the pairs ny, ng, kh and sy.
	/// </summary>
	private bool checkKonsonanFirstSambung(char p)
	{
		switch(p)
		{
		case 'g':
		case 'h':
		case 'r':
		case 'y':
			
			return true;
			
		}
		
		return false;
	}
	
	/// <summary>
	/// True only for the pairs ny, ng, kh and sy, given in reading order.
	/// </summary>
	private bool checkKonsonanSambung(char currentChar, char lastChar)
	{
		
		if(currentChar == 'n' && lastChar == 'y' ||
		   currentChar == 'n' && lastChar == 'g' ||
		   currentChar == 'k' && lastChar == 'h' ||
		   currentChar == 's' && lastChar == 'y')
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only lowercase a, e, i, o and u count as vowels.
	/// </summary>
	public bool checkVokal(char huruf)
	{
		switch(huruf)
		{
		case 'a':
		case 'e':
		case 'i':
		case 'o':
		case 'u':
			return true;
			
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Starts a fresh chain with the player to move and returns the opening word. idWordList is
	/// left as it is.
	/// </summary>
	public string BeginPlayer()
	{
		typedText = string.Empty;
		
		allText   = string.Empty;
		
		turnGame  = Turn.PlayerTurn;
		
		inputfield.text = string.Empty;
		  
		inputfield.GetComponentInChildren<Text>().text = string.Empty;

		playerTurnObject.transform.DOMoveX(0, 1).SetEase(Ease.OutBack);

		answerList     			= new List<string>();
		wordAnswerList 			= new List<Word>();
		wordAnswerPlayerList 	= new List<Word>();
		
		SetRandomWord();
		
		SetPieceColor();
		SetTimer();
		
		return currentWord;
	}
	
	public void BeginFirstGame()
	{
		turnGame 	= Turn.PlayerTurn;
	}
	
	/// <summary>
	/// Starts a chain from a word given by the caller with the opponent to move. The word is split
	/// into consumed part and piece just as the random opening word is.
	/// </summary>
	public void BeginEnemy(string word)
	{
		typedText = string.Empty;
		
		allText   = string.Empty;
		
		turnGame  = Turn.EnemyTurn;
		
		playerTurnObject.transform.DOMoveX(0, 1).SetEase(Ease.OutBack);
		
		answerList     = new List<string>();
		wordAnswerList = new List<Word>();
		wordAnswerPlayerList = new List<Word>();
		
		lastPiece = GetLastPieceWord(word);
		
		string firstpiece = word.Substring(0, word.LastIndexOf(lastPiece));
		
		allText           += firstpiece;
		currentWord        = word;
		
		meaning            = GetMeaning(word);
		
		wordAnswerList.Add(new Word(word, lastPiece, meaning));
		answerList.Add(word);
		
		SetPieceColor();
	}

	/// <summary>
	/// Applies the peer's turn. Message fields, separated by ';', are: chain text, previous piece,
	/// typed letters, sender score, receiver score, and ids joined by '-'. A malformed message, or
	/// one with neither piece nor letters, is ignored.
	/// </summary>
	public void InputNetwork(string dataWordMatch)
	{
		string[] fields;
		int senderScore, receiverScore;
		if(!TryReadTurnData(dataWordMatch, out fields, out senderScore, out receiverScore) ||
		   fields[1].Length + fields[2].Length == 0)
		{
			return;
		}

		OnlineManager.TurnMode = TurnOnline.Player;
		setFocusInput();
		
		ResetWordAnswer();
		
		turnGame = Turn.EnemyTurn;
		
		string beforeTextMatch = fields[1];
		string inputTextMatch = fields[2];
		allText = fields[0];

		// The last element after splitting on '-' is skipped. "12-340-" splits into "12", "340"
		// and "" and adds ids 12 and 340.
		string[] idWord = (fields[5]).Split('-');
		answerList = new List<string>();
		for(int i = 0; i < idWord.Length - 1; i++)
		{
			int n = int.Parse(idWord[i]); 
			idWordList.Add(n);
			string wordnow = "";
			for(int j = 0; j < dataListWord.Count; j++)
			{
				// This inverts the id rule of GetMeaning. A bucket with base 1200 and 50 entries
				// ends at id 1249, so id 1204 is found there at index 5.
				var atasID  = dataListWord[j].Count + int.Parse(dataListWord[j][0]) - 1;
				
				if(atasID > n)
				{
					wordnow = dataListWord[j][n - int.Parse(dataListWord[j][0]) + 1];
				     break;
				}
			}
			answerList.Add(wordnow);
			OnlineManager.debuggerString += wordnow;
		}
		
		// In both branches score gets the receiver's value and scoreEne the sender's, because the
		// peer's own score is the enemy score on this side.
		score = senderScore == receiverScore ? senderScore : receiverScore;
		scoreEne = senderScore == receiverScore ? receiverScore : senderScore;
		
		string typedWord = beforeTextMatch + inputTextMatch;
		
		typedText = inputTextMatch;
		
		lastPiece = beforeTextMatch;
		
		print("text :"+ typedWord);
        isFirstType = false;
		// A repeat or an unknown word from the peer ends this game after one second. A valid word
		// is played as an enemy move, and the coroutine hands the turn back to this player.
		if(answerList.Contains(typedWord))
		{
			notif = "Input Udah Pernah";
			
			Invoke("SetGameOver", 1);
			return;
		}
		
		List<string> datalistWord = GetSameWords(typedWord);
		if(datalistWord.Count > 0)
		{
			turnGame = Turn.EnemyTurn;
			
			DeleteNotUsedWordPlayer(typedWord);
			
			SetTimer();
		}
		else
		{
			print("go");
			notif = "Salah";
			
			turnGame = Turn.PauseTurn;
			
			Invoke("SetGameOver", 1);
		}
	}

	/// <summary>
	/// Rebuilds chain, used words, ids and scores from a turn message without judging the word, and
	/// leaves the game paused with the enemy label shown. Begin uses it when a match is already in
	/// progress.
	/// </summary>
	public void InputNetworkDataOnly(string dataWordMatch)
	{
		string[] fields;
		int senderScore, receiverScore;
		if(!TryReadTurnData(dataWordMatch, out fields, out senderScore, out receiverScore))
		{
			return;
		}

		ResetWordAnswer();
		
		playerTurnObject.transform.DOMoveX(-3.2f, 0.85f).SetEase(Ease.InBack);
		enemyTurnObject.transform.DOMoveX(1.4f, 0.85f).SetDelay(0.8f).SetEase(Ease.OutBack);
		
		turnGame = Turn.PauseTurn;
		
		string beforeTextMatch  = fields[1];
		string inputTextMatch   = fields[2];
		allText                 = fields[0];

		string[] idWord         = (fields[5]).Split('-');
		answerList              = new List<string>();
		for(int i = 0; i < idWord.Length - 1; i++)
		{
			int n = int.Parse(idWord[i]); 
			idWordList.Add(n);
			string wordnow = "";
			for(int j = 0; j < dataListWord.Count; j++)
			{
				var atasID  = dataListWord[j].Count + int.Parse(dataListWord[j][0]) - 1;
				
				if(atasID > n)
				{
					wordnow = dataListWord[j][n - int.Parse(dataListWord[j][0]) + 1];
					break;
				}
			}
			answerList.Add(wordnow);
			OnlineManager.debuggerString += wordnow;
		}
		
		score    = senderScore == receiverScore ? senderScore : receiverScore;
		scoreEne = senderScore == receiverScore ? receiverScore : senderScore;

		string typedWord                                    = beforeTextMatch + inputTextMatch;
		
		typedText                                           = inputTextMatch;
		
		lastPiece                                           = beforeTextMatch;
		
		print("text :" + typedWord);
		
		flagFirstSetNotif = true;
		
		SetPieceColor();
		
	}

	/// <summary>
	/// Splits the message and parses both scores. A null message gives no fields, and fewer than
	/// six fields or a non-numeric score returns false.
	/// </summary>
	private bool TryReadTurnData(string dataWordMatch, out string[] fields, out int senderScore, out int receiverScore)
	{
		senderScore = 0;
		receiverScore = 0;
		fields = dataWordMatch == null ? new string[0] : dataWordMatch.Split(';');
		return fields.Length >= 6 &&
		       int.TryParse(fields[3], out senderScore) &&
		       int.TryParse(fields[4], out receiverScore);
	}

	/// <summary>
	/// Starts all four used-word lists empty, so a received turn replaces the history instead of
	/// adding to it.
	/// </summary>
	public void ResetWordAnswer()
	{
		answerList           = new List<string>();
		wordAnswerList       = new List<Word>();
		wordAnswerPlayerList = new List<Word>();
		
		idWordList           = new List<int>();
	}
	
	/// <summary>
	/// Shows the placeholder prompt with the turn mode set to Player, and drops focus from the
	/// input field.
	/// </summary>
	public void SetSiap()
	{
		OnlineManager.TurnMode = TurnOnline.Player;
		
		allText   = "Si";
		lastPiece = "ap?";
		currentWord        = string.Empty;
		meaning            = " ";
		SetMeaningText();
		
		SetPieceColor();
		
		setDeFocusInput();
	}
	
	/// <summary>
	/// Both focus helpers do nothing when the custom keyboard is on, since the input field is not
	/// used then.
	/// </summary>
	public void setFocusInput()
	{
		if(GameStateManager.KeyboardCustom){
			return;
		}
		
		inputfield.text = string.Empty;
		inputfield.Select();
		inputfield.ActivateInputField();
	}
	
	public void setDeFocusInput()
	{
		if(GameStateManager.KeyboardCustom){
			return;
		}
		
		inputfield.GetComponentInChildren<Text>().text = string.Empty;
		inputfield.text                                = string.Empty;
		inputfield.DeactivateInputField();
	}
	
	/// <summary>
	/// With the native keyboard, hides the custom keys and focuses the field on the player's turn.
	/// With the custom keyboard, hides the "buttonShow" control.
	/// </summary>
	[Signal]
	void ShowNativeKeyboard()
	{
		if(!GameStateManager.KeyboardCustom)
		{
			keyboardCustom.transform.FindChild("Keys").gameObject.SetActive(false);
			if(turnGame == Turn.PlayerTurn)
			{
				inputfield.Select();
				inputfield.ActivateInputField(); 
			}
		}
		else
		{
			keyboardCustom.transform.FindChild("buttonShow").gameObject.SetActive(false);
		}

	}
	
	[Signal]
	void ShowCustomKeyboard()
	{
	}
	
	/// <summary>
	/// Plays a rewarded video directly; ResultVideo handles the outcome as it does for the panel.
	/// </summary>
	[Signal]
	void ShowAds()
    {
		VideoAdsManager vamanager = FindObjectOfType<VideoAdsManager>();
        vamanager.ShowAds(ResultVideo);
	}
	
	[Signal]
	void CancelAds()
	{
	}

    /// <summary>
    /// A completed close calls SetGameOver again. secondaryChance is already false, so the real
    /// game over runs.
    /// </summary>
    private void CloseVideoPanel(bool completeWatch)
    {
        if(completeWatch)
        {
            SetGameOver();
        }
    }

    /// <summary>
    /// A completed video restarts the chain through BeginSecondChance. A failed one only shows a
    /// toast message.
    /// </summary>
    private void ResultVideo(bool completeWatch, int reward)
    {
        if(completeWatch)
        {
            BeginSecondChance();
        }
        else
        {
			Pokkt.PokktManager.ShowToast("Gagal untuk memutar video");
        }
    }

    /// <summary>
    /// When the panel was opened by an expired timer, Update sees the empty timer on the next frame
    /// and calls SetGameOver, which now runs the real game over.
    /// </summary>
    private void OKClickPanel()
    {
        turnGame = Turn.PlayerTurn;
    }
	
	/// <summary>
	/// Begins a new chain with a full timer and the enemy label moved away. answerList keeps the
	/// earlier words, so they still count as repeats.
	/// </summary>
	private void BeginSecondChance()
	{
		typedText = string.Empty;
		
		allText = string.Empty;
		lastPiece = string.Empty;
		
		playerTurnObject.transform.DOMoveX(-1.4f, 0.85f).SetDelay(0.8f).SetEase(Ease.OutBack);
		
		SetRandomWord();
		SetPieceColor();
		SetTimer();
		
		setFocusInput();
		inputfield.text                                = string.Empty;
		// The turn stays paused with isFirstType set until something sets PlayerTurn, such as
		// OKClickPanel.
		turnGame                                      = Turn.PauseTurn;
        isFirstType = true;
		enemyTurnObject.transform.DOMoveX(3.2f, 0.85f).SetEase(Ease.InBack).OnComplete(CompleteAnimateEnemyTurn);
		inputfield.GetComponentInChildren<Text>().text = string.Empty;
		if(modeGame != ModeGame.ModeVSOnline)
		{
			SetIconEnemy(0);
		}
	}
	
}
