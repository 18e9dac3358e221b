/// <summary>
/// Plain data holder for one chat message; the constructor sets only funName, and callers fill
/// every other field.
/// </summary>
public class ChatMessageObj
{
	public string funName;
	public int code;
	public string msgId;
	public string sendId;
	public string recvId;
	public string txtMsg;
	public string param;
	public int duration;
	public string savePath;
	public int chatType;
	
	public ChatMessageObj(string _funName)
	{
		funName = _funName;
	}
}
