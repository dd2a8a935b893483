/*
 * Callback signatures for Twitter calls: each reports success, and all except tweet posting also
 * pass a response.
 */
namespace Twitter
{
	public delegate void AccessTokenCallback (bool success, AccessTokenResponse response);
	
	public delegate void PostTweetCallback (bool success);
	
	public delegate void RequestTokenCallback (bool success, RequestTokenResponse response);
	
	public delegate void UploadMediaCallback (bool success, UploadMediaResponse response);
}
