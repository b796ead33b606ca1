// Stand-in for the Cardboard SDK, not the SDK: only the viewer's trigger, which the host presses.
public class Cardboard
{
    public static Cardboard SDK { get; } = new Cardboard();

    // True for the frame of a trigger press: the host sets it before that frame and clears it after.
    public bool Triggered { get; set; }
}
