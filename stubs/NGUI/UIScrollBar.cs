// Stand-in for NGUI's UIScrollBar: the progress bar that shows a scroll view's position.
public class UIScrollBar : UIProgressBar
{
}
