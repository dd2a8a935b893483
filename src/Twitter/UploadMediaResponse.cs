namespace Twitter
{
	/// <summary>
	/// Response returned by the media-upload step.
	/// </summary>
	public class UploadMediaResponse
	{
	}
}
