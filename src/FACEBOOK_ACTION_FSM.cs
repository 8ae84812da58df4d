/// <summary>
/// The action a share panel performs once signed in.
/// </summary>
public enum FACEBOOK_ACTION_FSM
{
	UPDATE_STORY,
	UPDATE_STATUS,
	LIKE_PAGE,
	INVITE,
	UPDATE_SCREENSHOT,
	UPLOAD_IMAGE
}
