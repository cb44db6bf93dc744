/*
 * One-shot burst effect. elementConstruct spawns SparksCount randomly rotated sparks under
 * SparksGroup and reads their colour from the first one. elementBegin restarts the countdown from
 * Duration. Each elementProcess pushes the sparks outward and reapplies the alpha and scale curves
 * until time runs out and the element removes itself.
 */
using UnityEngine;

public class CrownFx : WorldElement 
{
	public GameObject SparkPrefab;
	public int SparksCount;
	public Transform SparksGroup;
	public GameObject Glow;
	public float CenterOffset;
	public float Duration;
	public float Spread;
    public AnimationCurve CurveAlpha;
    public AnimationCurve CurveScale;
    public AnimationCurve CurveGlowScale;

    private float CurrentTime;
    private GameObject[] Sparks;
    private Color SparkColor;

	public override void elementConstruct()
	{
		Sparks = new GameObject[SparksCount];

		for (int i = 0; i < SparksCount; i++)
		{
			Sparks[i] = (GameObject)Instantiate(SparkPrefab);
			Sparks[i].transform.parent = SparksGroup;
			Sparks[i].transform.localPosition = new Vector3(0, 0, 0); // 0,0,0
			Quaternion q = Quaternion.identity;
			q.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
			Sparks[i].transform.rotation = q;
		}

		SparkColor = Sparks[0].renderer.material.color;
	}
	
	public override void elementBegin()
	{
		CurrentTime = Duration;
		applyAnimated();
	}

	public override void elementProcess()
	{
		CurrentTime -= Time.deltaTime;

		if (CurrentTime <= 0)
		{
			remove();
		}
		else
		{
			// Sparks are evenly spaced by direction. Each sits CenterOffset from the centre plus
			// the progress fraction times the cubicO value, so it starts at CenterOffset and moves
			// out as time passes.
			float alpha = 2 * Mathf.PI / SparksCount;

			for (int i = 0; i < SparksCount; i++)
			{
				float t = com.interpolation.cubicO(Duration - CurrentTime , 0, Spread, Duration);
				Sparks[i].transform.position = SparksGroup.position + new Vector3(Mathf.Cos(alpha * i) * (1.0f - CurrentTime / Duration) * t + Mathf.Cos(alpha * i) * CenterOffset,
                    Mathf.Sin(alpha * i) * (1.0f - CurrentTime / Duration) * t + Mathf.Sin(alpha * i) * CenterOffset, 0);
			}
		}

		applyAnimated();
	}

	private void applyAnimated()
	{
		// r is progress, from 0 at begin to 1 at the end. The curves map it to the sparks' alpha
		// and scale and to the glow's scale, and colour is premultiplied by alpha.
		float r = 1.0f - CurrentTime / Duration;
        float alpha = CurveAlpha.Evaluate(r);
		float scale = CurveScale.Evaluate(r);
		float glowScale = CurveGlowScale.Evaluate(r);

		for (int i = 0; i < SparksCount; i++)
		{
			Sparks[i].renderer.material.color = new Color(SparkColor.r * alpha, SparkColor.g * alpha, SparkColor.b * alpha, alpha);
			Sparks[i].transform.localScale = new Vector3(scale, scale, 1);
		}

		Glow.transform.localScale = new Vector3(glowScale, glowScale, 1);
        Glow.renderer.material.color = new Color(SparkColor.r * alpha, SparkColor.g * alpha, SparkColor.b * alpha, alpha);
	}
}
