namespace VelvaLin.AudioSystem
{
    public enum VolumeType
    {
        Music,
        SFX,
        UI
    }
}
