/*
 * Spawns dogs at Spawner at a rate, and sets their run speed, from the squared distance between
 * StatueTest.Trans and this object. Each dog it spawns is tracked in a list and gets a new speed
 * on every call to Effect.
 */
using UnityEngine;
using System.Collections.Generic;


public class DogSpawner : IEffect
{
	public GameObject DogPrefab;
	
	private Transform myTransform;
	public Transform Spawner;
	public float minDist;
	public float maxDist;
	private float minDistSqr;
	private float maxDistSqr;
	/// <summary>
	/// Width of the squared distance range, used to scale distance to 0..1.
	/// </summary>
	private float maxVal;
	
	public int minDogsPerSecond = 3;
	public int maxDogsPerSecond = 6;
	private int dogsPerSecMod;
	
	public float minRunSpeed = 15;
	public float maxRunSpeed = 30;
	private float runSpeedMod;
	
	private int dogsPerSecond;
	private float dogRunSpeed;
	
	List<Dog> dogs;
	float timer;
	
	private void Awake()
	{
		myTransform = transform;
		dogs = new List<Dog>();
		minDistSqr = minDist*minDist;
		maxDistSqr = maxDist*maxDist;
		
		maxVal = maxDistSqr - minDistSqr;
		
		dogsPerSecMod = maxDogsPerSecond - minDogsPerSecond;
		runSpeedMod = maxRunSpeed - minRunSpeed;
	}

	public override void Enter()
	{
		
	}
	
	public override void Exit()
	{
		
	}
	
	public override void Effect()
	{
		float sqrDist = Vector3.SqrMagnitude(StatueTest.Trans.position - myTransform.position);
		sqrDist = Mathf.Clamp( sqrDist,minDistSqr,maxDistSqr) - minDistSqr;
		// For example, percent 0.5 with the defaults gives 3 + (int)(3 * 0.5) = 4 dogs per second
		// and a speed of 22.5.
		float percent = sqrDist/maxVal;
		
		dogsPerSecond = minDogsPerSecond + (int)(dogsPerSecMod*percent);
		dogRunSpeed = minRunSpeed + runSpeedMod*percent;
		
		timer += Time.deltaTime;
		
		// At most one dog spawns per call. Because the timer resets to zero instead of subtracting
		// the interval, any leftover time is dropped.
		if(timer > 1.0f/dogsPerSecond)
		{
			SpawnDog();
			timer = 0;
		}
		
		foreach(Dog dog in dogs)
			dog.RunSpeed = dogRunSpeed;
	}
	
	private void SpawnDog()
	{
		Dog newDog = ((GameObject)GameObject.Instantiate(DogPrefab,Spawner.position,Spawner.rotation)).GetComponent<Dog>();
		
		Add(newDog);
	}
	
	private void Add(Dog dog)
	{
		// The dog keeps its spawner as owner.
		dog.owner = this;
		dogs.Add(dog);
	}
	
	/// <summary>
	/// Drops a dog from the list, so it gets no further speed updates.
	/// </summary>
	public void Remove(Dog dog)
	{
		dogs.Remove(dog);
	}
	
	
}
