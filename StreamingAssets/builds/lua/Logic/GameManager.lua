-- Called by C# once the engine scene is loaded and the socket is being connected.
GameManager = {}

-- The game socket server of this machine.
SimpleFramework.AppConst.SocketAddress = '127.0.0.1'

function GameManager.OnInitOK()
    print('GameManager.OnInitOK')
end

function GameManager.PlayClickSound(path)
end
