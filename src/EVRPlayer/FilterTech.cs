namespace MelveDex.EVRPlayer;

// The video pipeline the player builds (Config key "EVRVideoMode").
public enum FilterTech
{
    DirectShow,
    MediaFoundation,
    VMR9
}
