// Stand-in for the Bluetooth toothbrush's plug-in (a device; there is no radio here): it connects when asked, can
// lose its connection, and reports each change of it to the game.
public class bdBluetooth
{
    public event System.Action<bool> ConnectionChanged;

    public void ConnectDevice(string address)
    {
        Report(true);
    }

    public void DisconnectDevice()
    {
        Report(false);
    }

    private void Report(bool connected)
    {
        System.Console.WriteLine("[toothbrush] " + (connected ? "connected" : "disconnected"));
        if (ConnectionChanged != null)
        {
            ConnectionChanged(connected);
        }
    }
}
