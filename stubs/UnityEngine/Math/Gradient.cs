// Stand-in for UnityEngine.Gradient: colour and alpha keys evaluated by linear interpolation.
namespace UnityEngine
{
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (colorKeys.Length > 0)
            {
                c = colorKeys[colorKeys.Length - 1].color;
                if (time <= colorKeys[0].time) c = colorKeys[0].color;
                else
                    for (int i = 1; i < colorKeys.Length; i++)
                        if (time <= colorKeys[i].time)
                        {
                            GradientColorKey a = colorKeys[i - 1], b = colorKeys[i];
                            c = Color.Lerp(a.color, b.color, (time - a.time) / (b.time - a.time));
                            break;
                        }
            }
            float alpha = 1f;
            if (alphaKeys.Length > 0)
            {
                alpha = alphaKeys[alphaKeys.Length - 1].alpha;
                if (time <= alphaKeys[0].time) alpha = alphaKeys[0].alpha;
                else
                    for (int i = 1; i < alphaKeys.Length; i++)
                        if (time <= alphaKeys[i].time)
                        {
                            GradientAlphaKey a = alphaKeys[i - 1], b = alphaKeys[i];
                            alpha = Mathf.Lerp(a.alpha, b.alpha, (time - a.time) / (b.time - a.time));
                            break;
                        }
            }
            c.a = alpha;
            return c;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }
}
