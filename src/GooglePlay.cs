/*
 * Signs the local user in to Google Play Games and shows incoming turn-based invitations and
 * matches as popups. Start activates the platform and authenticates; on success it copies the
 * first word of the user name and the avatar into GameStateManager and registers OnGotInvitation
 * and OnGotMatch. Those callbacks drop an event depending on GamePlayManager's status and the
 * current mode; otherwise they store it and show a handler object with the opponent's name. The
 * Signal-marked button handlers accept or decline, and accepting leads to OnMatchStartedOut, which
 * sets OnlineManager's turn and match data and loads the SambungKataOnline scene.
 */
using UnityEngine;
using com.ootii.Messages;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

using GooglePlaySample;

public class GooglePlay : MonoBehaviour {
	
	
	private static GooglePlay _instance;

	/// <summary>
	/// Returns only what was assigned through the setter; this class does not assign _instance
	/// itself.
	/// </summary>
	public static GooglePlay Instance{
		get{return _instance;}
		set{ _instance = value;	}
    }

    void Awake()
    {
        Debug.Log("Hello " + Application.loadedLevelName);
    }

	// Use this for initialization
	void Start () {
		PlayGamesPlatform.Activate();
		Social.Active.localUser.Authenticate ((bool success) => {
			if(success){
				// Keeps the text before the first space, so a display name "A B" becomes "A".
				GameStateManager.Username = Social.localUser.userName.Split(' ')[0];
				GameStateManager.UserTexture = Social.localUser.image;
				status = "Signed In Successfuly";
				// Authentication is asynchronous, so the match and invitation delegates are
				// registered here, once it has succeeded.
				PlayGamesPlatform.Instance.TurnBased.RegisterMatchDelegate(OnGotMatch);
				PlayGamesPlatform.Instance.RegisterInvitationDelegate(OnGotInvitation);
			}else{
				status = "Failed To Sign In";
			}
			 
		});
	}
	private string status = "Authenticating...";
	
	void OnGUI() {        
	}
	
	private Invitation mIncomingInvite = null;
	private TurnBasedMatch mIncomingMatch = null;
	public GameObject InviteOutHandler, MatchOutHandler;
	
	void OnGotInvitation(Invitation invitation, bool shouldAutoAccept)
	{
		// Invitations are ignored while waiting for an online game or while playing an online
		// match. In every other state the invite is stored for PressOkInvite or PressRejectInvite.
		if(GamePlayManager.instance.gameStatus == GamePlayManager.GameStatus.OnlineWait ||
				(GamePlayManager.instance.gameStatus == GamePlayManager.GameStatus.Play && GameStateManager.GetModeGame == ModeGame.ModeVSOnline)
			){
			
				return;
		}
		mIncomingInvite = invitation;
		
		// A missing inviter and a missing display name both show "Someone".
		string inviterName = invitation.Inviter == null ? "Someone" : (invitation.Inviter.DisplayName == null ? "Someone" : invitation.Inviter.DisplayName);
		
		SetName(InviteOutHandler, inviterName);
		EnableHandler(InviteOutHandler);
		
	}
	
	void OnGotMatch(TurnBasedMatch match, bool shouldAutoLaunch)
	{
		// This test differs from the one in OnGotInvitation: a match update is ignored while
		// waiting online or while playing a non-online mode, and it is shown only when it is the
		// local player's turn.
		if(GamePlayManager.instance.gameStatus == GamePlayManager.GameStatus.OnlineWait ||
				(GamePlayManager.instance.gameStatus == GamePlayManager.GameStatus.Play && GameStateManager.GetModeGame != ModeGame.ModeVSOnline)
			){
			
				return;
		}
		if(match.TurnStatus == TurnBasedMatch.MatchTurnStatus.MyTurn)
		{
			mIncomingMatch = match;
			
			string inviterName = GooglePlaySample.Util.GetOpponentName(match);
			
			SetName(MatchOutHandler, inviterName);
			EnableHandler(MatchOutHandler);
		}
	}
	
	protected void OnMatchStartedOut(bool success, TurnBasedMatch match)
    {
        if (success)
        {
            // The player moves first only if the match is active and the turn is theirs; any other
            // combination hands the turn to the enemy. A failed start does nothing.
            bool myTurn = match.Status == TurnBasedMatch.MatchStatus.Active &&
                          match.TurnStatus == TurnBasedMatch.MatchTurnStatus.MyTurn;
			if(myTurn){
				OnlineManager.TurnMode = TurnOnline.Player;
			}else{
				OnlineManager.TurnMode = TurnOnline.Enemy;
			}
			
            OnlineManager.debuggerString = "Set Here";
				OnlineManager.MatchData = match;
				
				GamePlayManager.LoadScene("SambungKataOnline");
				
        }
    }

	public void SetName(GameObject handler, string invitername){
		handler.transform.FindChild("namaText").GetComponent<TextMesh>().text = invitername;
	}
	
	public void EnableHandler(GameObject gameHandler){
		// Deactivating first makes SetActive(true) a real activation even for a popup that is
		// already visible, before every AnimateManager on it replays its tweens.
		if(gameHandler.active == true){
			gameHandler.SetActive(false);
		}
		gameHandler.SetActive(true);
		AnimateManager[] InviteAniHandler = gameHandler.GetComponents<AnimateManager>();
		foreach(AnimateManager each in InviteAniHandler){
			each.PlayTweens();
		}
	}
	
	public void DisableHandler(GameObject gameHandler){
		gameHandler.SetActive(false);
	}
	
	
	[Signal]
	void PressOkInvite(){
		GameStateManager.GetModeGame = ModeGame.ModeVSOnline;
		
		// The invitation id is passed before mIncomingInvite is cleared; the result arrives later
		// in OnMatchStartedOut.
		PlayGamesPlatform.Instance.TurnBased.AcceptInvitation(mIncomingInvite.InvitationId, OnMatchStartedOut);
    	mIncomingInvite = null;
		
		DisableHandler(InviteOutHandler);
	}
	
	[Signal]
	void PressRejectInvite(){
		PlayGamesPlatform.Instance.TurnBased.DeclineInvitation(mIncomingInvite.InvitationId);
		mIncomingInvite = null;
		DisableHandler(InviteOutHandler);
	}
	
	[Signal]
	void PressOkMatch(){
		GameStateManager.GetModeGame = ModeGame.ModeVSOnline;
        if(mIncomingMatch!= null){
			OnlineManager.MatchData = mIncomingMatch;
		}
		// Calls OnMatchStartedOut directly as a success, so the turn assignment and the scene load
		// follow from mIncomingMatch's own status.
		OnMatchStartedOut(true, mIncomingMatch);
		
		mIncomingMatch = null;
        DisableHandler(MatchOutHandler);
	}
	[Signal]
	void PressRejectMatch(){
		// Only forgets the match and hides the popup; nothing is sent to Google Play.
		mIncomingMatch = null;
		DisableHandler(MatchOutHandler);
	}

	
}
