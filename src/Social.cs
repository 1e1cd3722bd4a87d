/*
 * Wraps the Facebook SDK for login, friend invites, screenshot posts and feed posts, reporting
 * outcomes through one stored FacebookActionFinishCallabck. BPSocial is a lazily created singleton
 * that survives scene loads and starts FB.Init in Awake, and each login coroutine waits for that
 * to complete. When a request lacks a login or a permission, the method saves its arguments and
 * the action, starts a login coroutine, and DoActionOnLoginFinish replays the action once the
 * login or permission check succeeds.
 */
using UnityEngine;
using System.Collections;
using System;
using Facebook.MiniJSON;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Names the request a caller made; JustLogin also marks an empty pending-action slot and is the
/// action reported on login failures.
/// </summary>
public enum ActionFacebook
{
	Login,
	InviteFriend,
	PostScreenShot,
	PostFeed,
	InviteFriendSelector,
	JustLogin
}

public class BPSocial : MonoBehaviour {

	static BPSocial instance;
	const string apiVersion = "v2.0";

	string inviteFriend_title = "Invite Friend";
	string inviteFriend_message = "Hi friend, This is great game to play";

	string postScreenshot_content = string.Empty;

	string postFeed_message = string.Empty;
	string postFeed_name = string.Empty;
	string postFeed_description = string.Empty;
	string postFeed_link = string.Empty;
	string postFeed_picture = string.Empty;

	/// <summary>
	/// Pending action replayed after login; its default value, Login, and JustLogin are both
	/// ignored by the replay.
	/// </summary>
	private ActionFacebook actionAfterLogin;

	/// <summary>
	/// Shuffled ids of invitable friends; it is null until the first fetch and set back to null
	/// after a failed one.
	/// </summary>
	private ArrayList friends;
	private int offset;
	private Texture2D postScreenshot_texture;
	/// <summary>
	/// Set only after /me/permissions shows publish_actions; PostScreenShot and PostFeed check this
	/// flag instead of the login state.
	/// </summary>
	private bool publishActionPermissed = false;

	private bool userFriendPermissed = false;

	private bool isInit = false;
	/// <summary>
	/// Shared by every action; the public request methods replace it, and callbacks fire whichever
	/// one was stored last.
	/// </summary>
	private FacebookActionFinishCallabck onActionFinishCallback;

	/// <summary>
	/// Creates a persistent GameObject named [Facebook_Social] on first use; AddComponent runs
	/// Awake at once, which begins SDK initialisation.
	/// </summary>
	public static BPSocial Instance{
		get{
			if (instance == null) {
				GameObject go = new GameObject("[Facebook_Social]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<BPSocial>();
			}
			return instance;
		}
	}

	void Awake(){
		FB.Init(OnInitComplete);
	}
	
	void OnInitComplete(){
		isInit = true;
	}
	
	/// <summary>
	/// Polls at each end of frame until FB.Init has completed, then logs in with no extra
	/// permissions; resultState receives "Susscess" or "Cancel", and a user already logged in goes
	/// straight to the pending action.
	/// </summary>
	public IEnumerator Login(Action<string> resultState){
		while (!isInit) {
			yield return new WaitForEndOfFrame();
		}
		if (!(FB.IsLoggedIn)) {
			FB.Login(string.Empty,delegate(FBResult result) {
				if (FB.IsLoggedIn) {
					if(resultState!=null)resultState("Susscess");
					DoActionOnLoginFinish();
				}else{
					
					if(resultState!=null)resultState("Cancel");
					if(onActionFinishCallback != null){
						onActionFinishCallback(ActionFacebook.JustLogin, ActionState.Cancel);
					}
				}
			});
		} else {
			DoActionOnLoginFinish();
		}
		yield return null;
	}
	
	/// <summary>
	/// A new login asks for publish_actions directly, while a logged-in user is first checked and
	/// sent back to the login dialog only when the permission is absent; both routes call
	/// DoActionOnLoginFinish on success.
	/// </summary>
	public IEnumerator LoginForPushlishAction(){
		while (!isInit) {
			yield return new WaitForEndOfFrame();
		}
		if (!FB.IsLoggedIn) {
			FB.Login("publish_actions",OnLoginForPublishActionCallback);
		} else {
			FB.API("/me/permissions", HttpMethod.GET, delegate(FBResult response) {
				if(response.Text.Contains("publish_actions")){
					publishActionPermissed = true;
					DoActionOnLoginFinish();
				}else{
					FB.Login("publish_actions",OnLoginForPublishActionCallback);
				}
			});
		}
		yield return null;
	}

	/// <summary>
	/// Same flow as LoginForPushlishAction, but for user_friends, setting userFriendPermissed.
	/// </summary>
	public IEnumerator LoginForInviteFriend(){
		while (!isInit) {
			yield return new WaitForEndOfFrame();
		}
		if (!(FB.IsLoggedIn)) {
			FB.Login("user_friends",OnLoginForInviteFriendCallback);
		} else {
			FB.API("/me/permissions", HttpMethod.GET, delegate(FBResult response) {
				if(response.Text.Contains("user_friends")){
					userFriendPermissed = true;
					DoActionOnLoginFinish();
				}else{
					FB.Login("user_friends",OnLoginForInviteFriendCallback);
				}
			});
		}
		yield return null;
	}
	
	/// <summary>
	/// Runs after the login dialog closes, whatever its result, and decides by re-reading the
	/// granted permissions rather than the login result.
	/// </summary>
	void OnLoginForInviteFriendCallback(FBResult result){
		FB.API("/me/permissions", HttpMethod.GET, delegate(FBResult response) {
			if(response.Text.Contains("user_friends")){
				userFriendPermissed = true;
				DoActionOnLoginFinish();
			}else{
				onActionFinishCallback(ActionFacebook.JustLogin, ActionState.PermisionNotPermitted);
			}
		});
	}
	
	void OnLoginForPublishActionCallback(FBResult result){
		FB.API("/me/permissions", HttpMethod.GET, delegate(FBResult response) {
			if(response.Text.Contains("publish_actions")){
				publishActionPermissed = true;
				DoActionOnLoginFinish();
			}else{
				onActionFinishCallback(ActionFacebook.JustLogin, ActionState.PermisionNotPermitted);
			}
		});
	}

	/// <summary>
	/// Replays the action queued before login once, using the arguments saved when that action was
	/// first requested; JustLogin and Login do nothing here.
	/// </summary>
	void DoActionOnLoginFinish(){
		ActionFacebook action = actionAfterLogin;
		// The slot is cleared before dispatch, so an action that needs another login can queue
		// itself again without being overwritten, and a later login does not repeat it.
		actionAfterLogin = ActionFacebook.JustLogin;
		switch(action){
		case ActionFacebook.PostScreenShot:
			PostScreenShot(postScreenshot_content, onActionFinishCallback);
			break;
		case ActionFacebook.InviteFriend:
			InviteFriend(onActionFinishCallback);
			break;
		case ActionFacebook.PostFeed:
			PostFeed(postFeed_message,
			         postFeed_name,
			         postFeed_description,
			         postFeed_link,
			         postFeed_picture,
			         onActionFinishCallback);
			break;
		case ActionFacebook.InviteFriendSelector:
			InviteFriendSelector(onActionFinishCallback);
			break;
		}
	}

	public bool UserFriendPermissed{
		get{
			return userFriendPermissed;
		}
	}

	public void InviteFriend(FacebookActionFinishCallabck onActionFinishCallback){
		
		if (onActionFinishCallback != null) {
			this.onActionFinishCallback = onActionFinishCallback;
		}
		
		// Without a session the action is queued and a plain login is started; no user_friends
		// check happens on this path.
		if (!FB.IsLoggedIn) {
			actionAfterLogin = ActionFacebook.InviteFriend;
			StartCoroutine(Login(null));
		} else {
			// The friend list is fetched once it has come without error; later calls reuse it and
			// continue from the saved offset.
			if (friends == null) {
				friends = new ArrayList();
				FB.API("/" + apiVersion + "/me/invitable_friends", HttpMethod.GET, GetListFriendCallBack);
			} else {
				CallAppRequest();
			}
		}
	}
	
	/// <summary>
	/// On error the list returns to null and Error is reported; otherwise ids from the response's
	/// data array are collected, shuffled and the first batch is sent.
	/// </summary>
	public void GetListFriendCallBack(FBResult result) {
		if (!string.IsNullOrEmpty(result.Error)) {
			friends = null;
			onActionFinishCallback(ActionFacebook.InviteFriend, ActionState.Error);
		}
		else {
			Dictionary<string, object> dict = Json.Deserialize(result.Text) as Dictionary<string,object>;

			List<object> data = (List<object>) dict["data"];
			
			for (int i = 0; i < data.Count; i += 1) {
				var entry = (Dictionary<string,object>) data[i];
				string userId = (string)entry["id"];
				string name = (string)entry["name"];
				Dictionary<string,object> picture = (Dictionary<string,object>) entry["picture"];
				Dictionary<string,object> pdata = (Dictionary<string,object>) picture["data"];
				string url = (string)pdata["url"];
				// Only the id is stored, yet each entry must still carry name and picture.data.url
				// for the casts and lookups to succeed.
				friends.Add(userId);
			}
			
			// Fisher-Yates shuffle: position i swaps with a random index from i to the end,
			// because the int overload of Random.Range excludes its upper bound.
			for (int i=0; i<friends.Count; i++) {
				string value = (string)friends[i];
				int index = UnityEngine.Random.Range(i,friends.Count);
				friends[i] = friends[index];
				friends[index] = value;
			}
			CallAppRequest();
		}
	}
	
	/// <summary>
	/// Sends up to 50 ids starting at offset, wrapping around. Example: with 120 friends the first
	/// call sends 0 to 49, the second 50 to 99, the third 100 to 119 then 0 to 29, leaving offset
	/// at 150. With no friends the array is empty and the modulo is never evaluated.
	/// </summary>
	private void CallAppRequest(){
		int maxInvitableFriend = Mathf.Min(friends.Count,50);
		string[] invitableListFriend = new string[maxInvitableFriend];
		for(int i=0;i<maxInvitableFriend;++i){
			invitableListFriend[i] = (string)friends[(i + offset) % friends.Count];
		}
		offset += maxInvitableFriend;	
		
		FB.AppRequest( inviteFriend_message, 
		              invitableListFriend,
		              null,
		              null,
		              50,
		              string.Empty,
		              inviteFriend_title,
		              OnAppRequestCallback);
	}

	/// <summary>
	/// Success is judged by the words request and to appearing anywhere in the response text; any
	/// other response reports Cancel.
	/// </summary>
	private void OnAppRequestCallback(FBResult result){
		if (onActionFinishCallback != null) {
			if(result.Text.Contains("request") && result.Text.Contains("to"))
				onActionFinishCallback(ActionFacebook.InviteFriend, ActionState.Success);
			else
				onActionFinishCallback(ActionFacebook.InviteFriend, ActionState.Cancel);
		}
	}

	/// <summary>
	/// The screenshot is taken at the end of the frame, once publish permission is known, and posted
	/// after it.
	/// </summary>
	public void PostScreenShot(string content, FacebookActionFinishCallabck onActionFinishCallback){

		this.onActionFinishCallback = onActionFinishCallback;
		
		// Publish permission is tracked only by the flag, so the first post in this object's
		// lifetime always goes through the permission check before the screenshot is taken.
		if (!publishActionPermissed) {
			postScreenshot_content = content;
			actionAfterLogin = ActionFacebook.PostScreenShot;
			StartCoroutine(LoginForPushlishAction());
		} else {
			StartCoroutine(PostPhoto(content));
		}
	}

	/// <summary>
	/// Waits for the nested screenshot coroutine to finish, then uploads the PNG and message as a
	/// multipart form to /me/photos.
	/// </summary>
	IEnumerator PostPhoto(string content){
		yield return StartCoroutine(TakeScreenshot());
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", postScreenshot_texture.EncodeToPNG());
		wwwForm.AddField("message", content);
		FB.API("/me/photos", HttpMethod.POST, PostPhotoCallBack, wwwForm);
	}

	/// <summary>
	/// A response without error that lacks id or post_id reports nothing.
	/// </summary>
	private void PostPhotoCallBack(FBResult result){
		if (!string.IsNullOrEmpty(result.Error)) {
            		onActionFinishCallback(ActionFacebook.PostScreenShot, ActionState.Error);
        	} else {
            		if (result.Text.Contains("id") && result.Text.Contains("post_id"))
                		onActionFinishCallback(ActionFacebook.PostScreenShot, ActionState.Success);
        	}
	}
	
	public IEnumerator TakeScreenshot()
	{
		// Pixels are read after WaitForEndOfFrame so the frame is fully rendered; the whole screen
		// is copied into a new RGB texture, and the previous one is destroyed.
		yield return new WaitForEndOfFrame();

		Screen.fullScreen = true;

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		if (postScreenshot_texture != null) Destroy(postScreenshot_texture);
		postScreenshot_texture = tex;
	}

	public void PostFeed(string message,string name,string description,string link,string picture, FacebookActionFinishCallabck onActionFinishCallback){

		this.onActionFinishCallback = onActionFinishCallback;

		if (!publishActionPermissed) {
			// Arguments are kept in fields because DoActionOnLoginFinish passes these fields back
			// in when it replays the post.
			postFeed_message = message;
			postFeed_name = name;
			postFeed_description = description;
			postFeed_link = link;
			postFeed_picture = picture;
			actionAfterLogin = ActionFacebook.PostFeed;
			StartCoroutine(LoginForPushlishAction());
		} else {
			Dictionary<string,string> wwwForm = new Dictionary<string, string>();
			wwwForm.Add("message",message);
			wwwForm.Add("name",name);
			wwwForm.Add("description",description);
			wwwForm.Add("link",link);

			wwwForm.Add ("picture", picture);

			FB.API("/me/feed", HttpMethod.POST, PostFeedCallback, wwwForm);
		}
	}
	
	private void PostFeedCallback(FBResult result){
		if (!string.IsNullOrEmpty(result.Error)) {
			onActionFinishCallback(ActionFacebook.PostFeed,ActionState.Error);
		} else{
			// Any response text containing id counts as success; otherwise Cancel is reported only
			// when the text mentions cancelled.
			if (result.Text.Contains("id")) {
				onActionFinishCallback(ActionFacebook.PostFeed,ActionState.Success);
			} else if(!string.IsNullOrEmpty(result.Error) || result.Text.Contains("cancelled")){
				onActionFinishCallback(ActionFacebook.PostFeed,ActionState.Cancel);
			}
		}
	}

	/// <summary>
	/// Opens a request dialog with Facebook's own friend picker instead of a fixed id list; the
	/// locals hold fixed defaults, so no filter, recipient list or maximum is applied and data is
	/// an empty JSON object.
	/// </summary>
	public void InviteFriendSelector(FacebookActionFinishCallabck onActionFinishCallback){
		string title = string.Empty;
		string message = "I play great zombie game! You should try it! :)";
		string[] filters = new string[] { "None (default)", "app_users", "app_non_users" };
		int selectedFilter = 0;
		List<string> customLoopFilters = new List<string>();
		List<string> exclusionList = new List<string>();
		string maxRecipients = string.Empty;
		string data = "{}";
		string recipients = string.Empty;

		if (onActionFinishCallback != null) {
			this.onActionFinishCallback = onActionFinishCallback;
		}

		if (!FB.IsLoggedIn) {
			actionAfterLogin = ActionFacebook.InviteFriendSelector;
			StartCoroutine(Login(null));
		}else{

			Nullable<int> mr = null;
			if (maxRecipients != string.Empty) {
				try {
					mr = int.Parse(maxRecipients);
				} catch (Exception) {
				}
			}

			string[] actionRecipientsArray = recipients == string.Empty ? null : recipients.Split(new char[] { ',' });

			List<object> actionFiltersArray = new List<object>();
			if (selectedFilter > 0) {
				actionFiltersArray.Add("{'name':'" + filters[selectedFilter] + "', 'user_ids':'[]'}");
			}
			if (customLoopFilters.Count > 0) {
				for (int i = 0; i < customLoopFilters.Count; i++) {
					actionFiltersArray.Add(new FBAppRequestsFilterGroup(customLoopFilters[i], exclusionList[i].Split(new char[] { ',' }).ToList<string>()));
				}
			}
			FB.AppRequest(message, null, (actionFiltersArray.Count > 0) ? actionFiltersArray : null, actionRecipientsArray, mr, data, title, InviteFriendSelectorCallback);
		}
	}

	/// <summary>
	/// Cancel on an error or when the text mentions cancelled; success needs request and to in the
	/// text, and other responses report nothing.
	/// </summary>
	public void InviteFriendSelectorCallback(FBResult result){
		if (onActionFinishCallback != null) {
			if(!string.IsNullOrEmpty(result.Error) || result.Text.Contains("cancelled")){
				onActionFinishCallback(ActionFacebook.InviteFriendSelector, ActionState.Cancel);
			}else{
				if(result.Text.Contains("request") && result.Text.Contains("to")){
				onActionFinishCallback(ActionFacebook.InviteFriendSelector, ActionState.Success);
				}
			}
		}
	}
}
