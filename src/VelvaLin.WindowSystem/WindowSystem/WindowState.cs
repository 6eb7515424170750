namespace VelvaLin.WindowSystem
{
    public enum WindowState
    {
        Null = -1,
        Opening,
        Opened,
        Closing,
        Closed,
    }
}
