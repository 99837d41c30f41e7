/// <summary>
/// Two queue modes for text-to-speech requests, Flush and Add.
/// </summary>
public enum TTSQueueMode
{
	Flush,
	Add
}
