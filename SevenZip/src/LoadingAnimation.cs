/*
 * Loops a sprite through frames named "1" to maxIndex, advancing one frame each time playTime
 * seconds accumulate.
 */
using UnityEngine;

public class LoadingAnimation : MonoBehaviour {

	public UISprite sprite;

	public int maxIndex;

	public float playTime;

	private float m_time = 0;

	private int index = 1;

	private void Update()
	{
		m_time += Time.deltaTime;

		if(m_time >= playTime)
		{
			m_time = 0;
			index += 1;
			if(index > maxIndex)
			{
				index = 1;
			}
			sprite.spriteName = index.ToString();
		}
	}
}
