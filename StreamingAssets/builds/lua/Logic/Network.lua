-- Socket events from C#: 101 connected, 102 failed, else a service id with its message buffer.
Network = {}

function Network.OnSocket(key, data)
    print('Network.OnSocket ' .. tostring(key))
end

function Network.OnApplicationStatus(pause)
end
