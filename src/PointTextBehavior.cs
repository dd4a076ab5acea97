using UnityEngine;

public class PointTextBehavior : MonoBehaviour {

	Color mStartColor;
	Color mEndColor;

	float t;

	public float Rate = 0.05f;
	public float FadeTime = 1.0f;

	// Use this for initialization
	void Start () 
	{
		mStartColor = GetComponent<TextMesh>().color;
		mEndColor = mStartColor;
		// The end color is the start color with zero alpha, so only the transparency fades.
		mEndColor.a = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{

		//diagonal up and to the right...
		transform.localPosition += (Vector3.up + Vector3.right/2f).normalized * Rate;
		
		t += Time.deltaTime;
		GetComponent<TextMesh>().color = Color.Lerp(mStartColor, mEndColor, t/FadeTime);

		// This destroys the text once t reaches FadeTime; with 1.0 that is about one second.
		if (t / FadeTime >= 1)
		{
			Destroy(gameObject);
		}
	}
}
