using UnityEngine;

/// <summary>
/// A dog copied from DogSpawner's prefab: runs along its forward at RunSpeed, which its spawner
/// sets, and goes after lifeTime seconds, leaving its spawner's list.
/// </summary>
public class Dog : MonoBehaviour
{
	public DogSpawner owner;
	public float RunSpeed;
	public float lifeTime = 5;
	
	private float age;
	
	void Update()
	{
		transform.Translate(Vector3.forward * RunSpeed * Time.deltaTime);
		
		age += Time.deltaTime;
		if(age >= lifeTime)
		{
			owner.Remove(this);
			Destroy(gameObject);
		}
	}
}
