using UnityEngine;

/// <summary>
/// Full-screen cover: fades in (clears) over inTime when the scene starts, Out darkens it again.
/// text is the loading hint shown meanwhile, one of the tHint&lt;n&gt; translations.
/// </summary>
public class Fade : MonoBehaviour
{
	public static string text = "";
	public float inTime = 1f;

	static Fade instance;
	Renderer r;
	float alpha = 1f;
	float speed;

	public void Awake()
	{
		instance = this;
		r = GetComponent<Renderer>();
		speed = -1f / inTime;
		if (text.Length == 0)
			ChangeHint();
		SetAlpha();
	}

	public void Update()
	{
		alpha = Mathf.Clamp01(alpha + speed * Time.unscaledDeltaTime);
		SetAlpha();
	}

	void SetAlpha()
	{
		Color c = r.material.color;
		c.a = alpha;
		r.material.color = c;
		r.enabled = alpha > 0;
	}

	public static void Out(float seconds)
	{
		ChangeHint();
		if (instance != null)
			instance.speed = 1f / seconds;
	}

	public static bool IsFadingIn()
	{
		return instance != null && instance.speed < 0 && instance.alpha > 0;
	}

	public static void ChangeHint()
	{
		int n = 0;
		while (Trl.Has("tHint" + n))
			n++;
		text = n > 0 ? Trl.Get("tHint" + Random.Range(0, n)) : "";
	}
}
