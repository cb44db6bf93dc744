/*
 * Self-destroying ring effect: over Duration seconds, it fades the sprite's colour and alpha from
 * 1 to 0 and scales up from 1 to ScaleMax. Halfway through with ScaleMax 2, the scale is 1.5.
 */
using UnityEngine;

public class DebriRing : MonoBehaviour
{
    public GameObject Sprite;
	private float TimeLeft;
	public float ScaleMax = 2;
    public float Duration = 0.5f;

    private void Start()
	{
		TimeLeft = Duration;
	}

	private void Update()
	{
		TimeLeft -= Time.deltaTime;

		if (TimeLeft <= 0)
		{
			TimeLeft = 0;
			Destroy(gameObject);
		}

		float alpha = TimeLeft / Duration;

		Sprite.renderer.material.color = new Color(alpha, alpha, alpha, alpha);

		float scale = 1 + (1 - TimeLeft/Duration) * (ScaleMax - 1);

		transform.localScale = new Vector3(scale, scale, scale);

	}
}
