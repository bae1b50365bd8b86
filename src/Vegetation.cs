using UnityEngine;

/// <summary>
/// Grows the plants as the rain wets the ground: once Clouds' Wetness reaches wetnessToGrow, every
/// plant tagged Flower, Shrub or Tree cross-fades to "idle", the grown plant's loop.
/// </summary>
public class Vegetation : MonoBehaviour
{
	public float wetnessToGrow = 10;
	
	private GameObject[] shrubs;
	private GameObject[] plants;
	
	void Start()
	{
		shrubs = GameObject.FindGameObjectsWithTag("Shrub");
		var plantList = new System.Collections.Generic.List<GameObject>(GameObject.FindGameObjectsWithTag("Flower"));
		plantList.AddRange(shrubs);
		plantList.AddRange(GameObject.FindGameObjectsWithTag("Tree"));
		plants = plantList.ToArray();
	}
	
	void Update()
	{
		if(Clouds.Instance.Wetness >= wetnessToGrow)
		{
			foreach(GameObject plant in plants)
			{
				plant.animation.CrossFade("idle");
			}
		}
	}
	
	public GameObject[] getShrubObjects()
	{
		return shrubs;
	}
}
