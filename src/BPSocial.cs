/// <summary>
/// Social action outcomes, and a callback that reports a finished Facebook action with its outcome.
/// </summary>
public enum ActionState{Success,Error,Cancel,PermisionNotPermitted};
public delegate void FacebookActionFinishCallabck(ActionFacebook action, ActionState statae);
