/*
 * Scrolls the material's main texture downward at half a unit per second, resetting the offset to
 * zero once it reaches -1.
 */
using UnityEngine;

public class BeamScript : IEffect 
{
	private Material mat;
	
	private void Awake()
	{
		mat = renderer.material;
	}
	
	private void Update()
	{
		mat.mainTextureOffset -= Vector2.up * 0.5f * Time.deltaTime;
		
		if(mat.mainTextureOffset.y <= -1)
		{
			mat.mainTextureOffset = Vector2.zero;
		}
	}
}
