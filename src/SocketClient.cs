/*
 * Keeps one TCP connection to the configured server and frames outgoing messages with a 17-byte
 * big-endian header. It also splits the incoming stream back into frames. SendConnect opens the
 * socket and starts one background thread that polls for data every 100 ms. Received bytes pass
 * through ReceiveProto, which holds partial frames in tempData and hands each complete frame to
 * Decode. Decoded frames and connection events are queued on NetworkManager by id, so consumers
 * read them there and not on this thread; sends go out asynchronously through BeginSend.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SimpleFramework;
using SimpleFramework.Manager;

public class SocketClient
{
	public const int BODY_LEN = 4;
	public const int MSG_ID_LEN = 4;
	public const int SERVICE_ID_LEN = 4;
	public const int STATE_CODE_LEN = 4;
	public const int ZIP_LEN = 1;
	
	/// <summary>
	/// Totals 17 bytes: body length, request id, service id and status code at 4 bytes each, plus 1
	/// zip byte, in that wire order.
	/// </summary>
	public const int HEAD_LEN = BODY_LEN + MSG_ID_LEN + SERVICE_ID_LEN + STATE_CODE_LEN + ZIP_LEN;

	private Socket socket;
	private SocketError errorCode = SocketError.Success;

	private bool readHead = false;

	private Thread thread;

	private int requestId;
	public SocketClient()
	{
		requestId = 0;
	}

	private string tmpString;

	/// <summary>
	/// Bytes received that do not yet make up a whole frame; ReceiveProto puts them in front of the
	/// next chunk.
	/// </summary>
	byte[] tempData;

	public void SendConnect()
	{
		if (isConnected())
		{
			return;
		}
		try
		{
			// Dropping the old socket also aborts the old receive thread and nulls it, so
			// OnConnect starts a fresh thread for the new socket.
			if (socket != null)
			{
				OnRemove();
			}
			socket = new Socket(getAddressFamily(AppConst.SocketAddress), SocketType.Stream, ProtocolType.Tcp);
			socket.Connect(AppConst.SocketAddress,AppConst.SocketPort);
			OnConnect();
		}
		catch(Exception ex)
		{
			Util.LogError("Fail>>SocketClient Connect:" + ex);
			// Connect failures reach listeners as a Protocal.Exception event instead of being
			// thrown to the caller.
			DispatchEvent(Protocal.Exception);
		}
	}

	public bool isConnected()
	{
		if (socket == null)
		{
			return false;
		}
		if(!socket.Connected)
		{
			return false;
		}
		return true;
	}

	private void OnConnect()
    {
		Util.LogWarning("SocketClient Connected:" + socket.Connected + ",host=" + AppConst.SocketAddress + ",port=" + AppConst.SocketPort);
        if (socket.Connected)
        {
			readHead = false;
			// Bytes of a frame the last connection left unfinished are dropped.
			tempData = null;

			if (thread == null)
            {
				StartReceiveThread();
			}
		}

		// Sent even when the socket turned out not to be connected.
		DispatchEvent(Protocal.Connect);
	}

    public void DispatchEvent(int protocal)
    {
		// Events carry an empty buffer, so only the protocol id tells them apart.
		NetworkManager.AddEvent(protocal, new ByteBuffer());
	}

	private void StartReceiveThread()
	{
		thread = new Thread(new ThreadStart(Receiveing));
		thread.IsBackground = true;
		thread.Start();
		Util.LogWarning("SocketManager StartReceiveThread");
	}
	/// <summary>
	/// 新接受协议的处理逻辑
	/// </summary>
	private void Receiveing()
	{
		// Runs until CheckReceive returns -1, that is until the socket is gone or disconnected, is
		// disposed, or a receive fails.
		while (true)
		{
			if (-1 == CheckReceive())
			{
				break;
			}
			Thread.Sleep(100);
		}
	}

	protected int CheckReceive()
	{
		if(socket == null || !socket.Connected)
		{
			return -1;
		}

		int countNum = 0;
		// Only bytes already buffered are read, so Receive does not block; a count of zero just
		// means the loop sleeps again.
		int available = socket.Available;
		if (available > 0)
		{
			byte[] buffer = new byte[available];
			try
			{
				countNum = socket.Receive(buffer, 0, available,SocketFlags.None, out errorCode);
			}
			catch (ObjectDisposedException ex)
			{
				Util.LogError("接收消息错误：" + ex);
				return -1;
			}
			// A failed receive reports its error here, not by throwing; its buffer holds no data.
			if (errorCode != SocketError.Success)
			{
				Util.LogError("接收消息错误：" + errorCode);
				DispatchEvent(Protocal.Exception);
				return -1;
			}

			ReceiveProto(countNum, buffer);
		}
		// Returns the byte count seen, or 0 when idle, and never -1 on this path, so the receive
		// loop keeps polling.
		return available;
	}

	private int bodyLength;
    private int serviceId;

	int statusCode;
	bool isZip = false;

	/// <summary>
	/// Example with a declared body length of 10: a 20-byte chunk gives bodyLen 3 and is stashed. A
	/// following 10-byte chunk makes 30 bytes and bodyLen 13, so the 10-byte body is decoded. The 3
	/// leftover bytes recurse, fall under HEAD_LEN and are stashed again.
	/// </summary>
	private void ReceiveProto(int length, byte[] data)
    {
		byte[] receiveData;
		if (tempData != null)
        {
			receiveData = new byte[tempData.Length + length];
			// length now counts stashed plus new bytes, which the header and body length checks
			// below rely on.
			length = receiveData.Length;
			Buffer.BlockCopy(tempData, 0, receiveData, 0, tempData.Length);
			Buffer.BlockCopy(data, 0, receiveData, tempData.Length, data.Length);

			tempData = null;
		}
        else
        {
			receiveData = data;
		}

        if (length < HEAD_LEN)//1.信息不完整，还有消息未获取到，先暂存
        {
			tempData = receiveData;
			return;
		}

		int offset = 0;
		//4
		bodyLength = readInt32(receiveData, offset);
		offset += BODY_LEN;

		//4
		int requestId = readInt32(receiveData, offset);
		offset += MSG_ID_LEN;
		//4
		this.serviceId = readInt32(receiveData, offset);
		offset += SERVICE_ID_LEN;
		//4
		this.statusCode = readInt32(receiveData, offset);
		offset += STATE_CODE_LEN;
		//1
		this.isZip = readBools(receiveData, offset);
		offset += ZIP_LEN;

		if (bodyLength < 0)
		{
			Util.LogError("SocketClient ReceiveProto invalid bodyLength:" + bodyLength + ",serviceId=>" + this.serviceId);
			tempData = null;
			return;
		}

		// Bytes present after the header, which may be fewer or more than the declared body
		// length.
		int bodyLen = length - HEAD_LEN;
		
		byte[] bodyData = null;
        // A declared length of 0 leaves bodyData null, and Decode then queues an empty body.
        if(bodyLength>0&& bodyLen >= bodyLength)
      {
			bodyData = new byte[bodyLength];
			Buffer.BlockCopy(receiveData, HEAD_LEN, bodyData, 0, bodyData.Length);
		}
        if(bodyLen==bodyLength)
        {
			Decode(requestId, this.serviceId, this.statusCode, bodyData,isZip);
		}
        else if(bodyLen<bodyLength)
        {
			tempData = receiveData;
		}
        else if(bodyLen > bodyLength)
        {
			Decode(requestId, this.serviceId, this.statusCode, bodyData, isZip);
			byte[] otherData = new byte[bodyLen - bodyLength];
			Buffer.BlockCopy(receiveData, (HEAD_LEN + bodyLength), otherData, 0, otherData.Length);
			// Whatever follows the first frame is fed back in as a new chunk, so several frames in
			// one read are each decoded, with one recursion per extra frame.
			ReceiveProto(otherData.Length, otherData);
			return ;
		}

	}

	/// <summary>
	/// Repacks the frame as status code, request id and service id, then the body, and queues it
	/// under the service id.
	/// </summary>
	private void Decode(int requestId, int serviceId, int statusCode,byte[] bodyData,bool isZip)
	{
 		Util.LogWarning("解包数据：大小=>" + (bodyData != null ? bodyData.Length : 0)
			+ ",requestId=>" + requestId
			+ ",serviceId=>" + serviceId
			+ ",statusCode=>" + statusCode
			+ ",isZip=>" + isZip
			+ ",curTime:" + Util.CurrentTimeMillis());
		ByteBuffer ms = new ByteBuffer();
		ms.WriteInt(statusCode);
		ms.WriteInt(requestId);
		ms.WriteInt(serviceId);
		ms.WriteBytes( bodyData == null ? new byte[0] : bodyData);
		NetworkManager.AddEvent(serviceId, new ByteBuffer(ms.ToBytes()));
		ms.Close();
	}

	private int readInt32(byte[] bs,int offset)
    {
		byte [] head = new byte[4];
		Buffer.BlockCopy (bs, offset, head, 0, head.Length);
		// Reversing turns the big-endian wire value into the byte order BitConverter expects on a
		// little-endian host.
		Array.Reverse(head);
		int value = BitConverter.ToInt32 (head, 0);
		return value;
	}
	private bool readBools(byte[] bs, int offset)
	{
		byte[] head = new byte[1];
		Buffer.BlockCopy (bs, offset, head, 0, head.Length);
		Array.Reverse(head);
		// Any nonzero byte reads as true.
		bool value = BitConverter.ToBoolean (head, 0);

		return value;
	}
    /// <summary>
    /// bf must hold the service id as an int followed by the body bytes; bf is closed here.
    /// </summary>
    public void SendMessage(ByteBuffer bf)
    {
		ByteBuffer ms = new ByteBuffer( bf.ToBytes());
		bf.Close();
		int serviceId = ms.ReadInt();//header
		byte[] bodyData = ms.ReadBytes();//body

		Send(bodyData, serviceId);
		ms.Close();

	}
	private void Send(byte[] bodyData,int serviceId)
    {
		byte[] data = AddBodyHead(bodyData, requestId, serviceId);
		ReallySend(data, requestId, serviceId);
	}

	private byte[] AddBodyHead(byte[] bodyData, int requestId, int serviceId) 
	{
		int bodyLength = bodyData.Length;
		byte[] data = new byte[bodyLength + HEAD_LEN];
		uint offset = 0;
		addBytes(data, offset, bodyLength, BODY_LEN); offset += BODY_LEN;
		addBytes(data, offset, requestId, MSG_ID_LEN); offset += MSG_ID_LEN;
		addBytes(data, offset, serviceId, SERVICE_ID_LEN); offset += SERVICE_ID_LEN;
		// The status code goes out as 0, and the zip byte, never written, stays 0 from the new
		// array.
		addBytes(data, offset, 0, STATE_CODE_LEN);
        if (bodyData != null)
        {
			Buffer.BlockCopy(bodyData, 0, data, HEAD_LEN, bodyLength);
		}
		return data;
	}

	private void addBytes(byte[] bs, uint offset, int data, int byteNum)
    {
        for (int i = 0; byteNum > i; i++)
        {
			// Writes the most significant byte first; for example, 300 in 4 bytes becomes 00 00 01
			// 2C.
			bs[offset + i] = (byte)(data >> ((byteNum - i - 1) * 8));
		}
	}
	private void ReallySend(byte[] data, int requestId,int serviceId)
	{
		try
		{
			if (isConnected())
			{
				// The socket is passed as state, so SendCallback ends the send on the socket that
				// started it even if the field has since been replaced.
				socket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(SendCallback), socket);
			}
			else
			{
				Util.LogError("Fail>>SocketClient ReallySend:>>serviceId==" + serviceId);
				DispatchEvent(Protocal.Exception);
			}
		}
		catch (ObjectDisposedException ex)
		{
			Util.LogError("Fail>>SocketClient ReallySend:ObjectDisposedException>>serviceId==" + serviceId + "   errorMsg>>" + ex);
		}
		catch (SocketException ex)
		{
			Util.LogError("Fail>>SocketClient ReallySend:SocketException>>serviceId==" + serviceId + "   errorMsg>>" + ex);
			DispatchEvent(Protocal.Exception);
		}
	}

	protected virtual void SendCallback(IAsyncResult AR)
	{
		try
		{
			Socket client = (Socket)AR.AsyncState;
			if (client != null && client.Connected)
			{
				int sent = client.EndSend(AR);
			}
		}
		catch (ObjectDisposedException ex)
		{
			// A disposed socket is only logged, while a SocketException also raises
			// Protocal.Exception.
			Util.LogError("Fail>>SocketClient SendCallback:ObjectDisposedException>>" + ex);
		}
		catch (SocketException ex)
		{
			Util.LogError("Fail>>SocketClient SendCallback:SocketException>>" + ex);
			DispatchEvent(Protocal.Exception);
		}
	}
    public AddressFamily getAddressFamily(string host)
    {
		IPAddress[] address = Dns.GetHostAddresses(host);
		if(address!=null &&  address.Length >0)
        {
			Util.LogWarning("getAddressFamily AddressFamily: " + address[0].AddressFamily);
			// Taking the first address's family lets the socket made in SendConnect match either
			// an IPv6 or an IPv4 host.
			return address[0].AddressFamily;
		}
        else
        {
			Util.LogError("GetHostAddresses Error:" + host);
			// When no address resolves, IPv4 is assumed; Connect may then fail and raise
			// Protocal.Exception.
			return AddressFamily.InterNetwork;
		}
    }

	public void OnRemove()
    {
        // Aborted while it sleeps between polls too, so it never reads the next socket.
        if (thread != null && thread.IsAlive)
        {
			thread.Abort();
		}
		// Cleared even when the thread is not alive, so OnConnect knows to start a new one.
		thread = null;
        if (socket != null)
        {
        	socket.Close();
        	socket = null;
        }
	}

}
