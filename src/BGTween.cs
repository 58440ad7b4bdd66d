using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens this object from start to end values over timeDuration, after waiting timeDelay: local
/// position toward gameObjectEnd, local scale from scaleStart to scaleEnd, the Graphic's colour
/// from colorValueStart to colorValueEnd, and alpha (CanvasGroup, else Graphic) from alphaStart to
/// alphaEnd. A pair left equal (or gameObjectEnd left empty) is not animated. With loop set the
/// tween runs back and forth until Stop; otherwise onTweenFinished is raised at the end.
/// </summary>
public class BGTween : MonoBehaviour
{
	public float timeDelay;
	public float timeDuration = 1f;
	public int QueType;
	public bool loop;
	public GameObject gameObjectEnd;
	public Vector3 scaleStart = Vector3.one, scaleEnd = Vector3.one;
	public Color colorValueStart = Color.white, colorValueEnd = Color.white;
	public float alphaStart = 1f, alphaEnd = 1f;

	public event Action onTweenFinished;

	private bool playing;
	private bool started;
	private float elapsed;
	private Vector3 positionStart;

	public void Play()
	{
		elapsed = 0f;
		started = false;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	public void ClearAllEventSubscribers()
	{
		onTweenFinished = null;
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < timeDelay)
		{
			return;
		}
		// The position tween starts from wherever the object is when the delay runs out.
		if (!started)
		{
			started = true;
			positionStart = transform.localPosition;
		}
		float t = timeDuration > 0f ? (elapsed - timeDelay) / timeDuration : 1f;
		if (loop)
		{
			t = 1f - Mathf.Abs(t % 2f - 1f);
		}
		else
		{
			t = Mathf.Clamp(t, 0f, 1f);
		}
		Apply(t);
		if (!loop && t >= 1f)
		{
			playing = false;
			if (onTweenFinished != null)
			{
				onTweenFinished();
			}
		}
	}

	private void Apply(float t)
	{
		if (gameObjectEnd != null)
		{
			transform.localPosition = Vector3.Lerp(positionStart, gameObjectEnd.transform.localPosition, t);
		}
		if (scaleStart != scaleEnd)
		{
			transform.localScale = Vector3.Lerp(scaleStart, scaleEnd, t);
		}
		Graphic graphic = GetComponent<Graphic>();
		if (graphic != null && !colorValueStart.Equals(colorValueEnd))
		{
			graphic.color = new Color(Mathf.Lerp(colorValueStart.r, colorValueEnd.r, t), Mathf.Lerp(colorValueStart.g, colorValueEnd.g, t),
				Mathf.Lerp(colorValueStart.b, colorValueEnd.b, t), Mathf.Lerp(colorValueStart.a, colorValueEnd.a, t));
		}
		if (alphaStart != alphaEnd)
		{
			float a = Mathf.Lerp(alphaStart, alphaEnd, t);
			CanvasGroup group = GetComponent<CanvasGroup>();
			if (group != null)
			{
				group.alpha = a;
			}
			else if (graphic != null)
			{
				Color c = graphic.color;
				graphic.color = new Color(c.r, c.g, c.b, a);
			}
		}
	}
}
