// Stand-in for NGUI's UISlider: a progress bar the user drags (with the game's own label flag).
public class UISlider : UIProgressBar
{
    public bool _use_label_f1;
}
